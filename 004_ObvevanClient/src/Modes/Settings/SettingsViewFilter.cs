/*
 * Entry in the settings navigation tree. It holds a title, a tooltip, an image string and a view
 * type, and builds a fresh instance of that view type on request. Its filter and assignment
 * overrides never match or accept any item, so the entry only serves for navigation.
 */
namespace Obvevan.Client.Modes.Settings {
  using System;
  using System.Collections.Generic;
  using System.Windows.Controls;

  using Obvevan.Addins.Sdk;
  using Obvevan.Client.Controls;
  using Obvevan.Client.Modes.Settings.Windows;
  using Obvevan.Core;

  internal sealed class SettingsViewFilter : ViewFilter {
    private readonly String image;
    private readonly Type type;
    private readonly String title;
    private readonly String tip;

    public SettingsViewFilter(string title, string tip, string img, Type type) {
      this.title = title;
      this.tip = tip;
      this.image = img;
      this.type = type;
    }

    public override string GetImageUrl() {
      return this.image;
    }

    public override string GetTitle() {
      return this.title;
    }

    public override string GetToolTip() {
      return this.tip;
    }

    public override bool Filter(
      IItemBase item, string content,
      IEnumerable<ITag> tags, bool excludeDone) {
      return false;
    }

    public override bool AssignmentPossible(IItemBase item) {
      return false;
    }

    public override void Assign(IItemBase item) {
    }

    internal BaseControl CreateView() {
      // Each call makes a new instance. The type needs a public parameterless constructor and must
      // derive from BaseControl, or Activator or the cast throws.
      return (BaseControl)Activator.CreateInstance(this.type);
    }
  }
}
