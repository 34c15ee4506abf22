/*
 * Signature options; unset fields default to ServiceDefault.
 */
namespace Zenrovik.BusinessObjects
{
    public enum SignatureRequirement
    {
        ServiceDefault,
        NoSignature,
        Indirect,
        Direct,
        Adult,
    }
}
