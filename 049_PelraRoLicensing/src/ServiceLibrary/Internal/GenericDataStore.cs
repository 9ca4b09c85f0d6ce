using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using PelraRo.Licensing.Interfaces;
using PelraRo.Licensing.LinkedSource;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    /// <summary>
    /// Called when a data store bound to the system fingerprint was written on another machine.
    /// </summary>
    internal delegate void InvalidSystemFingerprintHandler();

    /// <summary>
    /// Supplies the object a data store holds before anything was written to it.
    /// </summary>
    internal interface IDataStoreParams
    {
        object GetEmptyObject();
    }

    /// <summary>
    /// Turns data written by an earlier version of the data store into the current object.
    /// </summary>
    internal interface IDataStoreUpgrader<T>
    {
        T ReadObjectAndUpgrade(MemoryStream memoryStream);
    }

    /// <summary>
    /// The file name of a data store, whether its data is bound to the machine's system
    /// fingerprint, and what to do when a bound store comes from another machine.
    /// </summary>
    internal abstract class DataStoreParams
    {
        private readonly string _fileName;
        private readonly bool _bindToSystemFingerprint;
        private readonly InvalidSystemFingerprintHandler _invalidSystemFingerprintHandler;

        protected DataStoreParams(string fileName, bool bindToSystemFingerprint, InvalidSystemFingerprintHandler invalidSystemFingerprintHandler)
        {
            _fileName = fileName;
            _bindToSystemFingerprint = bindToSystemFingerprint;
            _invalidSystemFingerprintHandler = invalidSystemFingerprintHandler;
        }

        /// <summary>
        /// Folder of all data stores: the version specific library folder under the common
        /// application data folder.
        /// </summary>
        public static string Folder = LibraryConstants.VersionSpecific.LibraryApplicationDataFolder(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));

        public string FilePath { get { return Path.Combine(Folder, _fileName); } }

        public bool BindToSystemFingerprint { get { return _bindToSystemFingerprint; } }

        public InvalidSystemFingerprintHandler InvalidSystemFingerprintHandler { get { return _invalidSystemFingerprintHandler; } }
    }

    /// <summary>
    /// A data store holding one object of type T in a file protected for this machine. The
    /// current form is a header, the writing machine's fingerprint (for bound stores) and the
    /// data contract of the object; anything else found in the file is data of an earlier
    /// version and goes through the upgrader, and the upgraded object is written back. A store
    /// that does not exist, cannot be read, or whose upgrader gives nothing, reads as the empty
    /// object of its params. Callers hold the store's lock (LockManager) around each call.
    /// </summary>
    internal class GenericDataStore<T, TParams, TUpgrader>
        where TParams : DataStoreParams, IDataStoreParams, new()
        where TUpgrader : IDataStoreUpgrader<T>, new()
    {
        private static readonly byte[] Header = Encoding.ASCII.GetBytes("ELNETIA-DATASTORE-2\n");
        private static readonly byte[] Entropy = Encoding.ASCII.GetBytes(LibraryConstants.LibrarySetId + LibraryConstants.LibraryName);

        public static T ReadObject()
        {
            TParams parameters = new TParams();
            if (!File.Exists(parameters.FilePath))
                return (T)parameters.GetEmptyObject();

            byte[] data;
            try
            {
                data = ProtectedData.Unprotect(File.ReadAllBytes(parameters.FilePath), Entropy, DataProtectionScope.LocalMachine);
            }
            catch (CryptographicException)
            {
                // Not protected on this machine: written elsewhere or altered.
                return (T)parameters.GetEmptyObject();
            }

            if (!data.Take(Header.Length).SequenceEqual(Header))
                return Upgrade(parameters, data);

            using (MemoryStream stream = new MemoryStream(data, Header.Length, data.Length - Header.Length))
            using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
            {
                string storedFingerprint = reader.ReadString();
                if (parameters.BindToSystemFingerprint && storedFingerprint != CurrentFingerprint())
                {
                    if (parameters.InvalidSystemFingerprintHandler != null)
                        parameters.InvalidSystemFingerprintHandler();
                    return (T)parameters.GetEmptyObject();
                }
                return (T)Serializer(parameters).ReadObject(stream);
            }
        }

        public static void WriteObject(T value)
        {
            TParams parameters = new TParams();
            using (MemoryStream stream = new MemoryStream())
            {
                stream.Write(Header, 0, Header.Length);
                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8, true))
                {
                    writer.Write(parameters.BindToSystemFingerprint ? CurrentFingerprint() : string.Empty);
                }
                Serializer(parameters).WriteObject(stream, value);
                Directory.CreateDirectory(Path.GetDirectoryName(parameters.FilePath));
                File.WriteAllBytes(parameters.FilePath, ProtectedData.Protect(stream.ToArray(), Entropy, DataProtectionScope.LocalMachine));
            }
        }

        public static void Delete()
        {
            TParams parameters = new TParams();
            if (File.Exists(parameters.FilePath))
                File.Delete(parameters.FilePath);
        }

        private static T Upgrade(TParams parameters, byte[] data)
        {
            T upgraded;
            try
            {
                upgraded = new TUpgrader().ReadObjectAndUpgrade(new MemoryStream(data));
            }
            catch (SerializationException)
            {
                upgraded = default(T);
            }
            if (upgraded == null)
                return (T)parameters.GetEmptyObject();
            WriteObject(upgraded);
            return upgraded;
        }

        /// <summary>
        /// Serializes as the declared type T, knowing the runtime type of the empty object (e.g.
        /// a List for an enumerable store).
        /// </summary>
        private static DataContractSerializer Serializer(TParams parameters)
        {
            return new DataContractSerializer(typeof(T), new[] { parameters.GetEmptyObject().GetType() });
        }

        private static string CurrentFingerprint()
        {
            return new LicensingSystemFingerprint().ToString();
        }
    }
}
