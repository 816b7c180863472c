/*
 * Plain data holder for a project: its identifier, title, colour, tags and an optional parent
 * identifier.
 */
namespace Obvevan.Core.Synchronizer
{
    using System;
    using System.Collections.Generic;
    using Obvevan.Addins.Sdk;

    public class Project
    {
        private Guid _id;

        public Guid Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        private string _title;

        public string Title
        {
            get { return this._title; }
            set { this._title = value; }
        }

        private RgbColor _color;

        public RgbColor Color
        {
            get { return this._color; }
            set { this._color = value; }
        }

        /// <summary>
        /// No constructor sets Tags, so it stays null until it is assigned, and callers must check
        /// for null before they add to it.
        /// </summary>
        private List<string> _tags;

        public List<string> Tags
        {
            get { return this._tags; }
            set { this._tags = value; }
        }

        /// <summary>
        /// Being nullable, Parent can hold no value at all, which is what a new instance has.
        /// </summary>
        private Guid? _parent;

        public Guid? Parent
        {
            get { return this._parent; }
            set { this._parent = value; }
        }

    }
}
