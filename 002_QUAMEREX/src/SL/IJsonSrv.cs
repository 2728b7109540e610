using System.IO;

namespace QUAMEREX.SL
{
    public interface IJsonSrv
    {
        bool Write<T>(T model, string fullName); // Write to file
        /// <summary>
        /// Counterpart of ReadEncryptedCat: the model is serialized and then encrypted before
        /// writing.
        /// </summary>
        bool WriteEncryptedCat<T>(IEncryptionSrv enryptSrv, T model, string fullName);
        string WriteStr<T>(T model); // Write to string 
        T Read<T>(string fullName); //  From file
        /// <summary>
        /// Read encrypted Catalog file .cat <br/>
        /// 1. Read string from file <br/>
        /// 2. Decript string <br/>
        /// 3. Deserialize string  
        /// </summary>
        T ReadEncryptedCat<T>(IEncryptionSrv enryptSrv, string fullName); 
        T ReadStr<T>(string str); // From string

        T DeserializeObject<T>(string jsonValue);
        /// <summary>
        /// Takes the target type at run time for when no generic type argument is available.
        /// </summary>
        object Deserialize(TextReader reader, System.Type objectType);
        void Serialize(TextWriter textWriter, object value);
    }
}
