/*
 * Holds one reference, either a link or a file, as an observable, serializable record whose
 * setters all pass through the inherited SetProperty. Equality is by value: type, source, title,
 * location and date always, with hash and size added only for copies. The hash code uses a subset
 * of those fields, and ShortTitle gives a shortened title for display.
 */
using System;
using Obvevan.Core.Handlers;
using Obvevan.Addins.Sdk;

#pragma warning disable 1591

namespace Obvevan.Core.Poco
{
    [Serializable]
    public class Reference : ObservableItem, IReference
    {
        #region Public Members

        private ReferenceType type;
        private ReferenceSource source;
        private string title;
        private string location;
        private DateTime date;
        private string hashkey;
        private int size;
        private Guid? dataKey;

        /// <summary>
        /// Each setter hands its backing field by ref to SetProperty from ObservableItem rather
        /// than assigning it directly.
        /// </summary>
        public ReferenceType Type { get { return type; } set { SetProperty(ref type, value); } }
        public ReferenceSource Source { get { return source; } set { SetProperty(ref source, value); } }
        public string Title { get { return title; } set { SetProperty(ref title, value); } }
        public string Location { get { return location; } set { SetProperty(ref location, value); } }
        public DateTime Date { get { return date; } set { SetProperty(ref date, value); } }
        public string Hashkey { get { return hashkey; } set { SetProperty(ref hashkey, value); } }
        public int Size { get { return size; } set { SetProperty(ref size, value); } }
        public Guid? DataKey { get { return dataKey; } set { SetProperty(ref dataKey, value); } }

        public string ShortTitle
        {
            get
            {
                // Titles longer than 80 characters keep their first and last 40 characters around
                // "...", so a 100-character title becomes 83 characters; titles of 80 or fewer are
                // returned unchanged.
                return Title.Length > 80 ? Title.Substring(0, 40) + "..." + Title.Substring(Title.Length - 40) : Title;
            }
        }

        public override bool Equals(object obj)
        {
            Reference otherReference = obj as Reference;

            if(otherReference != null)
            {                
                // DataKey is never compared, so two references differing only in DataKey are
                // equal.
                if(Type != otherReference.Type) return false;
                if(Source != otherReference.Source) return false;
                if(Title != otherReference.Title) return false;
                if(Location != otherReference.Location) return false;
                if(Date != otherReference.Date) return false;

                // Hashkey and Size count only for Copy references, so two links with different
                // hashes still compare equal.
                if(Type == ReferenceType.Copy)
                {
                    if(Hashkey != otherReference.Hashkey) return false;
                    if(Size != otherReference.Size) return false;
                }

                return true;
            }

            // Null and non-Reference objects are left to the base class comparison.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Built from fields that Equals always compares, so equal references hash alike.
            return Type.GetHashCode() ^ (Title ?? string.Empty).GetHashCode() ^ (Location ?? string.Empty).GetHashCode() ^ Date.GetHashCode();
        }

        public override string ToString()
        {
            // Any type other than Link is described as a file, with hash and size.
            return (Type == ReferenceType.Link) ? ("Url: " + Title) : "File: " + Title + ", " + Hashkey + ", " + Size + " bytes";
        }

        #endregion Public Members
    }
}
