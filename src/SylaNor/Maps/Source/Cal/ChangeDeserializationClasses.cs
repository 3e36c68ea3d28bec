using System;
using System.Formats.Nrbf;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace SylaNor.Maps.Source.Cal
{
    /// <summary>
    /// Reads a Qv7 .BIN calibration, a BinaryFormatter stream, without BinaryFormatter: System.Formats.Nrbf decodes
    /// the records and the classes they name are bound to the Qv7.Declares types of the same name (the stream names
    /// the assembly and namespace that wrote it). Only those types are built, field by field.
    /// </summary>
    public class ChangeDeserializationClasses : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            var name = typeName.Split('.', '+').Last();
            return typeof(Qv7.Declares.CalibrationInfo).Assembly.GetType("Qv7.Declares." + name)
                ?? throw new SerializationException("No Qv7 type for " + typeName);
        }

        public object Deserialize(Stream stream)
        {
            return Build(NrbfDecoder.Decode(stream, leaveOpen: true), typeof(object));
        }

        object Build(object raw, Type target)
        {
            switch (raw)
            {
                case ClassRecord record:
                    var type = BindToType(record.TypeName.AssemblyName?.FullName, record.TypeName.FullName);
                    var obj = RuntimeHelpers.GetUninitializedObject(type);
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (record.HasMember(field.Name))
                            field.SetValue(obj, Build(record.GetRawValue(field.Name), field.FieldType));
                    return obj;
                case SZArrayRecord<SerializationRecord> records:
                    var items = records.GetArray();
                    var array = Array.CreateInstance(target.GetElementType(), items.Length);
                    for (int i = 0; i < items.Length; i++)
                        array.SetValue(Build(items[i], target.GetElementType()), i);
                    return array;
                case ArrayRecord values:
                    return values.GetArray(target);
                case PrimitiveTypeRecord primitive:
                    return primitive.Value;
                default:
                    return raw;
            }
        }
    }
}
