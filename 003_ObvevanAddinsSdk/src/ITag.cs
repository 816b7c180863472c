/*
 * Tag contract with a title and a color; a tag is itself an ITaggedItem.
 */
namespace Obvevan.Addins.Sdk
{
    public interface ITag : ITaggedItem
    {
        string Title { get; set; }
        RgbColor Color { get; set; }
    }
}
