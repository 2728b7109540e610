/*
 * Interface for encrypting and decrypting catalog text, and for any string with a salt, initial
 * vector and password supplied by the caller.
 */
namespace QUAMEREX.SL
{
    public interface IEncryptionSrv
    {
        string EncryptCatalog(string strFileData);
        string DecryptCatalog(string strFileData);
        string EncryptString(string strEncryptData, string salt, string initialVector, string password);
        string DecryptString(string strDecryptData, string salt, string initialVector, string password);
    }
}
