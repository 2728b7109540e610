/*
 * Interface for three parameterless conversions: image to Base64, catalog to JSON, JSON to
 * catalog.
 */
namespace QUAMEREX.SL
{
    public interface IFileSrv
    {
        void ImageToBase64();
        void CatDecryptToJson();
        void JsonEncryptToCat();
    }
}
