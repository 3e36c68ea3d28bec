/*
 * Holds a mutable snapshot of pointer, wheel, button and key state. Motion values come from the
 * gap between current and previous coordinates. Callers set x and y, read Dx, Dy or Delta, then
 * call PutPrev to make the current point the new baseline. The constructor runs Reset.
 */
using System;
using System.Runtime.CompilerServices;

namespace LanraVia.Maps
{
  public class CurrentMouseKeysStatus
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
      return String.Format("{0} {1} {2} {3} ", state, x, y, Delta);
    }

    public int counter;
    public int x;
    public int y;
    public int deltax;
    public int deltay;
    public int x_prev;
    public int y_prev;
    public double wheelclicks;
    public eMouseStatus state;
    public eMouseStatus dragdirection;
    public bool button1;
    public bool button2;

    /// <summary>
    /// Has 255 slots indexed by key code, and slots 0 to 2 double as the Alt, Control and Shift
    /// states read by the properties below.
    /// </summary>
    public bool[] keys;

    public bool keypressed;



    [MethodImpl(MethodImplOptions.NoInlining)]
    public CurrentMouseKeysStatus()
    {
      Reset();
    }



    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Reset()
    {
      // counter, deltax and deltay keep their values, while keys gets a fresh all-false array
      // instead of being cleared in place.
      x = 0;
      y = 0;
      x_prev = 0;
      y_prev = 0;
      wheelclicks = 0;
      state = eMouseStatus.None;
      dragdirection = eMouseStatus.None;
      button1 = false;
      button2 = false;
      keys = new bool[255];
      keypressed = false;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Key(char key)
    {
      // The char's numeric code is the index, so 'A' reads keys[65]; codes above 254 fall outside
      // the array.
      return Key(Convert.ToInt32(key));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Key(int key)
    {
      return keys[key];
    }

    public bool KeyAlt
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return keys[0]; }
    }

    public bool KeyControl
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return keys[1]; }
    }

    public bool KeyShift
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return keys[2]; }
    }

    public int Dx { [MethodImpl(MethodImplOptions.NoInlining)] get { return x - x_prev; } }
    public int Dy { [MethodImpl(MethodImplOptions.NoInlining)] get { return y - y_prev; } }
    public int AbsDx { [MethodImpl(MethodImplOptions.NoInlining)] get { return Math.Abs(Dx); } }
    public int AbsDy { [MethodImpl(MethodImplOptions.NoInlining)] get { return Math.Abs(Dy); } }
    /// <summary>
    /// Moving from (2,4) to (5,1) gives 3 + 3 = 6.
    /// </summary>
    public int Delta { [MethodImpl(MethodImplOptions.NoInlining)] get { return Math.Abs(Dx) + Math.Abs(Dy); } }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PutPrev()
    {
      x_prev = x;
      y_prev = y;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public CurrentMouseKeysStatus Clone()
    {
      // This is a shallow copy, so the clone shares the keys array with the original.
      return (CurrentMouseKeysStatus)MemberwiseClone();
    }
  }
}
