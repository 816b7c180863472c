/*
 * Pairs an add-in name with its implementation type and its settings type, and builds both by
 * reflection; settings are constructed from the name and an id the caller gives.
 */
using System;

namespace Obvevan.Addins.Sdk
{
   public class Addin<TAddin,TSettings> where TSettings : class
   {
      public Addin(string name, Type addinType, Type settingsType)
      {
         Name = name;
         AddinType = addinType;
         SettingsType = settingsType;
      }

      public string Name { get; private set; }
      internal Type AddinType { get; private set; }
      internal Type SettingsType { get; private set; }

      public TAddin CreateAddin()
      {
         // AddinType needs a public parameterless constructor, and the cast throws if the new
         // object is not a TAddin.
         return (TAddin) Activator.CreateInstance(AddinType);
      }

      public TSettings CreateSettings(Guid id)
      {
         return (TSettings) Activator.CreateInstance(SettingsType, Name, id);
      }

      public override string ToString()
      {
         return Name;
      }
   }
}
