/*
 * Converts objects to and from XML through NetReflector, using a type table built from the
 * assembly list the container registers under the name Application. The table is built on first
 * need and kept for the process, so assemblies added to that list later are not seen. Each method
 * wraps any failure in TormeraSerializationException, with the original as inner exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Exortech.NetReflector;

namespace Tormera.Common {
    public static class NetReflectorSerializationHelper {
        static NetReflectorTypeTable _reflectorTypeTable;

        /// <summary>
        /// Every later call returns the cached table without reading the assembly list again.
        /// </summary>
        static NetReflectorTypeTable GetNetReflectorTypeTable() {
            if (_reflectorTypeTable != null) {
                return _reflectorTypeTable;
            }
            var typeTable = new NetReflectorTypeTable();
            var assemblies = ObjectFactory.GetNamedInstance<List<System.Reflection.Assembly>>("Application");
            foreach (var assembly in assemblies) {
                typeTable.Add(assembly);
            }
            _reflectorTypeTable = typeTable;
            return _reflectorTypeTable;
        }

        /// <summary>
        /// Returns null rather than throwing when the XML reads as another type. Every reading
        /// failure is wrapped in TormeraSerializationException.
        /// </summary>
        public static TSerializedObject Deserialize<TSerializedObject>(string objectAsSerializedString) where TSerializedObject : class {
            try {
                return NetReflector.Read(objectAsSerializedString, GetNetReflectorTypeTable()) as TSerializedObject;
            } catch (Exception e) {
                throw new TormeraSerializationException("Cannot deserialize " + typeof(TSerializedObject).FullName +
                                                        " from the string provided.", e);
            }
        }

        /// <summary>
        /// Fills the given object in place and returns that same reference rather than a new
        /// instance.
        /// </summary>
        public static TSerializedObject DeserializeIntoExistingObject<TSerializedObject>(string objectAsSerializedString
            , TSerializedObject existingSerializedObject) where TSerializedObject : class {
            try {
                NetReflector.Read(objectAsSerializedString, existingSerializedObject, GetNetReflectorTypeTable());
                return existingSerializedObject;
            } catch (Exception e) {
                throw new TormeraSerializationException("Cannot deserialize into existing " + typeof(TSerializedObject).FullName
                                    + " from the string provided.", e);
            }
        }

        /// <summary>
        /// Opens the file read-only; a missing file throws and is wrapped with the file name in the
        /// message. As with Deserialize, an XML root of another type yields null.
        /// </summary>
        public static TSerializedObject DeserializeFromFile<TSerializedObject>(string filename) where TSerializedObject : class {
            try {
                using (var reader =
                    new XmlTextReader(new FileStream(filename, FileMode.Open, FileAccess.Read))) {
                    // disable any parsing other than the default
                    reader.Namespaces = false;
                    reader.Normalization = false;
                    // All whitespace is kept and line endings are left as written, so text values
                    // arrive unchanged.
                    reader.WhitespaceHandling = WhitespaceHandling.All;
                    // DTDs are refused and no resolver is set, so the file cannot pull in external
                    // entities or documents.
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    reader.XmlResolver = null; //do not resolve

                    return NetReflector.Read(reader, GetNetReflectorTypeTable()) as TSerializedObject;
                }
            } catch (Exception e) {
                var message = string.Format("Cannot deserialize {0} from {1}.", typeof(TSerializedObject).FullName, filename);
                throw new TormeraSerializationException(message, e);
            }
        }

        /// <summary>
        /// Any writer failure is wrapped in TormeraSerializationException, keeping the original as
        /// inner exception.
        /// </summary>
        public static string Serialize<TSerializedObject>(TSerializedObject objectToSerialize) where TSerializedObject : class {
            try {
                return NetReflector.Write(objectToSerialize);
            } catch (Exception e) {
                throw new TormeraSerializationException("Cannot serialize " + typeof(TSerializedObject).FullName + " to a string.", e);
            }
        }

        /// <summary>
        /// No class constraint, unlike the other methods. Writes an indented UTF-8 document with an
        /// XML declaration, creating the file or overwriting an existing one.
        /// </summary>
        public static void SerializeToFile<TSerializedObject>(string filename, TSerializedObject objectToSerialize) {
            try {
                using (var writer = new XmlTextWriter(filename, System.Text.Encoding.UTF8)) {
                    writer.Formatting = Formatting.Indented;
                    // Declaration first, then the object, then WriteEndDocument closes any open
                    // elements, so the output is a complete document.
                    writer.WriteStartDocument();
                    NetReflector.Write(writer, objectToSerialize);
                    writer.WriteEndDocument();
                    writer.Close();
                }
            } catch (Exception e) {
                var message = string.Format("Cannot serialize {0} to {1}.", typeof(TSerializedObject).FullName, filename);
                throw new TormeraSerializationException(message, e);
            }
        }
    }
}
