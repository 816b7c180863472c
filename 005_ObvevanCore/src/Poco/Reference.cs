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

        public ReferenceType Type { get; set; }
        public ReferenceSource Source { get; set; }
        public string Title { get; set; }
        public string Location { get; set; }
        public DateTime Date { get; set; }
        public string Hashkey { get; set; }
        public int Size { get; set; }
        public Guid? DataKey { get; set; }

        public string ShortTitle
        {
            get
            {
                // Titles over 80 characters keep their first and last 40 around "...", so a
                // 100-character title becomes 83 characters. A null Title throws here.
                return Title.Length > 80 ? Title.Substring(0, 40) + "..." + Title.Substring(Title.Length - 40) : Title;
            }
        }

        public override bool Equals(object obj)
        {
            Reference otherReference = obj as Reference;

            if(otherReference != null)
            {                
                if(Type != otherReference.Type) return false;
                if(Source != otherReference.Source) return false;
                if(Title != otherReference.Title) return false;
                if(Location != otherReference.Location) return false;
                if(Date != otherReference.Date) return false;

                // Hashkey and Size count only for files. DataKey is never compared.
                if(Type == ReferenceType.File)
                {
                    if(Hashkey != otherReference.Hashkey) return false;
                    if(Size != otherReference.Size) return false;
                }

                return true;
            }

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Any type other than Url is described as a file, with hash and size.
            return (Type == ReferenceType.Url) ? ("Url: " + Title) : "File: " + Title + ", " + Hashkey + ", " + Size + " bytes";
        }

        #endregion Public Members
    }
}
