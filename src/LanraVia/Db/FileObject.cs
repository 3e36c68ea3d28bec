/*
 * Holds a file's path, name, size, modification time and folder id, and sorts by its display text.
 */
using System;

namespace LanraVia.Db
{
  public class FileObject : IComparable
  {
    public String Path { get; set; }
    public String Name { get; set; }
    public long Size;
    public DateTime Modified;
    public String FolderId { get; set; }

    public enum eQvmType
    {
      Unknown = 0,
      DB,
      MAP,
      GPX
    };

    public eQvmType Type
    {
      get
      {
        // Always Unknown; nothing here inspects the file.
        return eQvmType.Unknown;
      }
    }

    public override String ToString()
    {
      return this.Name + " - " + this.Info;
    }

    public int CompareTo(object obj)
    {
      // Compares the "Name - Info" strings with culture-sensitive comparison, so items sort by
      // name and then by info.
      return this.ToString().CompareTo(obj.ToString());
    }

    private string _info;
    public string Info
    {
      get
      {
        return this._info;
      }
      set
      {
        this._info = value;
      }
    }

  };
}
