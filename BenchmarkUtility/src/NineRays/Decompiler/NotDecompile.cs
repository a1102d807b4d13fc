/*
 * Declares an empty, internal marker attribute with no members, so only code in its own assembly
 * can apply it.
 */
namespace NineRays.Decompiler
{
    /// <summary>
    /// With no AttributeUsage, it can go on any target, at most once per element.
    /// </summary>
    class NotDecompile : System.Attribute
    {
    }
}
