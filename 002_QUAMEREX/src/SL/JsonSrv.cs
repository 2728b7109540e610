/*
 * Serializes objects to JSON and back with Newtonsoft.Json, either as strings, through text
 * readers and writers, or as files. Between serialization and the file, the JSON text can
 * optionally pass through an IEncryptionSrv. Every method shares one settings object, so files
 * written here read back under the same rules: indented output, nulls written out, and JSON
 * members with no matching property ignored. Most methods wrap any failure in a plain Exception
 * whose message starts with the method name, but Deserialize and Serialize let exceptions through
 * unchanged. Instances hold no state beyond the settings, and App hands out one shared instance.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace QUAMEREX.SL
{
    /// <summary>
    /// JSON 포맷으로 카탈로그를 만들어 내는 
    /// 기능을 제공하는 클래스
    /// </summary>
    public class JsonSrv : IJsonSrv
    {
        /// <summary>
        /// Shared instance, created on the first read of App. It is volatile so that the reference
        /// written inside the lock is seen by other threads.
        /// </summary>
        private static volatile JsonSrv _appJson;
        private static object sync = new object();

        /// <summary>
        /// Takes the lock on every read, so concurrent first calls create only one instance. The
        /// public constructor still allows separate instances, which behave the same.
        /// </summary>
        public static IJsonSrv App
        {
            get
            {
                lock (sync)
                {
                    if (_appJson == null) { _appJson = new JsonSrv(); }
                }
                return _appJson;
            }
        }

        /// <summary>
        /// 생성자 : 카탈로그 출력시 사용될 
        /// formet.시리얼라이져 설정 
        /// </summary>
        public JsonSrv()
        {

        }

        /// <summary>
        /// Used by every read and write here. NullValueHandling.Include writes null properties
        /// explicitly, and MissingMemberHandling.Ignore lets a file load even when it carries
        /// properties the target type lacks.
        /// </summary>
        private readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            NullValueHandling = NullValueHandling.Include
        };


        /// <summary>
        /// JSON 포맷으로 카탈로그를 출력하는 
        /// 기능을 담당하는 메서드
        /// </summary>
        /// <param name="model">대상 클래스 인스턴스</param>
        /// <param name="fullName">파일명</param>
        public bool Write<T>(T model, string fullName)
        {
            try
            {
                string textLine = JsonConvert.SerializeObject(model, this.settings);
                // WriteAllText creates the file or replaces it whole. The method returns true on
                // success and throws rather than returning false.
                File.WriteAllText(fullName, textLine);

                return true;
            }
            catch (Exception ex)
            {
                // The original exception is not kept as InnerException, so callers see only its
                // message text after the method name.
                throw new Exception($"{nameof(Write)}에서 오류 발생 : " + ex.Message);
            }
        }

        public T DeserializeObject<T>(string jsonValue)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(jsonValue, this.settings);
            }
            catch (Exception ex)
            {
                throw new Exception($"{nameof(DeserializeObject)}에서 오류 발생 : " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the whole reader before parsing and leaves disposing it to the caller. Errors
        /// propagate with their original type.
        /// </summary>
        public object Deserialize(System.IO.TextReader reader, Type objectType)
        {
            string json = reader.ReadToEnd();
            return JsonConvert.DeserializeObject(json, objectType, this.settings);
        }

        /// <summary>
        /// Builds the full JSON string first, then writes it in one call. The writer is neither
        /// flushed nor closed here.
        /// </summary>
        public void Serialize(System.IO.TextWriter textWriter, object value)
        {
            textWriter.Write(JsonConvert.SerializeObject(value, this.settings));
        }

        public bool WriteEncryptedCat<T>(IEncryptionSrv enryptSrv, T model, string fullName)
        {
            try
            {
                string textLine = JsonConvert.SerializeObject(model, this.settings);

                // Encryption runs on the finished JSON text, so ReadEncryptedCat must decrypt
                // before deserializing, and both sides need a matching IEncryptionSrv.
                textLine = enryptSrv.EncryptCatalog(textLine);

                File.WriteAllText(fullName, textLine);

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception($"{nameof(WriteEncryptedCat)}에서 오류 발생 : " + ex.Message);
            }
        }

        public string WriteStr<T>(T model)
        {
            try
            {
                return JsonConvert.SerializeObject(model, this.settings);
            }
            catch (Exception ex)
            {
                throw new Exception($"{nameof(WriteStr)}에서 오류 발생 : " + ex.Message);
            }
        }

        /// <summary>
        /// JSON 포맷의 카탈로그를 읽어서 
        /// 객체를 생성하고 그 정보를 반환하는 
        /// 기능을 담당하는 메서드
        /// </summary>
        /// <param name="fullName">읽을 대상</param>
        /// <returns></returns>
        public T Read<T>(string fullName)
        {
            try
            {
                // FileExists throws FileNotFoundException for a missing file. The catch below
                // rewraps it with the path appended, so a missing file surfaces as an exception.
                if (!FileExists(fullName))
                {
                    return default!;
                }

                string textLine = File.ReadAllText(fullName);
                return JsonConvert.DeserializeObject<T>(textLine, this.settings);
            }
            catch (Exception ex)
            {
                throw new Exception($"{nameof(Read)}에서 오류 발생 : " + ex.Message + " FullName : " + fullName);
            }
        }

        public T ReadEncryptedCat<T>(IEncryptionSrv enryptSrv, string fullName)
        {
            try
            {
                if (!FileExists(fullName))
                {
                    return default!;
                }

                string textLine = File.ReadAllText(fullName);
                // Decryption happens before parsing, the reverse of the order in
                // WriteEncryptedCat.
                string catalog = enryptSrv.DecryptCatalog(textLine);

                return JsonConvert.DeserializeObject<T>(catalog, this.settings);
            }
            catch (Exception ex)
            {
                throw new Exception($"{nameof(ReadEncryptedCat)}에서 오류 발생 : " + ex.Message + " FullName : " + fullName);
            }
        }

        public T ReadStr<T>(string str)
        {
            try
            {
                // Null, empty or whitespace-only input yields default(T), which is null for
                // reference types, without calling the serializer.
                if (string.IsNullOrWhiteSpace(str))
                {
                    return default!;
                }

                return JsonConvert.DeserializeObject<T>(str, this.settings);
            }
            catch (Exception ex)
            {
                throw new Exception($"{nameof(ReadStr)}에서 오류 발생 : " + ex.Message);
            }
        }

        /// <summary>
        /// Returns true or throws FileNotFoundException with the path in its message.
        /// </summary>
        private bool FileExists(string path)
        {
            bool result = true;

            FileInfo fi = new FileInfo(path);

            if (!fi.Exists)
                throw new FileNotFoundException("파일을 읽을 수 없습니다 : " + path);

            return result;
        }
    }
}
