/*
 * Exposes two public string constants, one for each e-signer position.
 */
namespace BeldaNex.Services.ESignature
{
    public class Bookmarks
    {
        public const string ESIGNER_1 = "ESignature1";
        public const string ESIGNER_2 = "ESignature2";
    }
}
