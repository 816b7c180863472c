/*
 * Declares what a view model must provide to a CheckComboBox host: its check items, the bound
 * type, and hooks to initialise discovery and apply values.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Obvevan.Client.Controls.Combos;
using Obvevan.Core.Services;

#endregion

namespace Obvevan.Client.Controls
{
    public interface ICheckViewModel
    {
        List<CheckItem> CheckItems { get; set; }
        Type BoundType { get; }

        CheckComboBox HostParent { get; set; }

        void InitDiscovery();
        void ApplyValue(object newValue);
    }
}
