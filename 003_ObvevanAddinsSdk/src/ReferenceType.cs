/*
 * The two values of IReference.Type: Link and Copy.
 */
namespace Obvevan.Addins.Sdk
{
    public enum ReferenceType
    {
        Link,
        Copy
    }
}
