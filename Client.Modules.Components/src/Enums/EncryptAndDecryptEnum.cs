/*
 * Chooses between the encrypt and decrypt directions of an operation.
 */
namespace Client.Modules.Components.Enums
{
    public enum EncryptAndDecryptEnum
    {
        Encrypt,
        Decrypt,
    }
}
