/*
 * Project contract with an id, a title, a color and a parent project, so projects can nest.
 */
using System;

namespace Obvevan.Addins.Sdk
{
    public interface IProject : ITaggedItem
    {
        Guid Id { get; set; }
        string Title { get; set; }
        RgbColor Color { get; set; }
        IProject Parent { get; set; }
    }
}
