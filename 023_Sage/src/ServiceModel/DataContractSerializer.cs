using System.IO;

namespace Sage.ServiceModel
{
    /// <summary>
    /// Typed wrapper of the data contract serializer, for reading and writing stored objects.
    /// </summary>
    public sealed class DataContractSerializer<T>
    {
        private readonly System.Runtime.Serialization.DataContractSerializer _serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(T));

        public T ReadObject(Stream stream)
        {
            return (T)_serializer.ReadObject(stream);
        }

        public void WriteObject(Stream stream, T graph)
        {
            _serializer.WriteObject(stream, graph);
        }
    }
}
