using Obvevan.Addins.Sdk;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obvevan.Core.Synchronizer
{
	/// <summary>
	/// Pairs a local item with an external one; either side may be null when the item exists on
	/// only one side. The chosen Direction decides which of the methods below is applied.
	/// </summary>
	public class SynchronisationConflict : ISynchronisationConflict
	{
		#region Private fields

		private SynchronisationDirection _direction;
		private IItemBase _localItem;
		private IItemBase _externalItem;
		private ManagerCore _manager;
		private List<PropertyBinding> _differences;
		private SynchronizerDirectionType _syncType;

		#endregion Private fields

		internal SynchronisationConflict(ManagerCore manager, IItemBase localItem, IItemBase externalItem, SynchronizerDirectionType syncType, List<PropertyBinding> differences = null)
		{
			SetManager(manager);
			LocalItem = localItem;
			ExternalItem = externalItem;
			SetDirectionType(syncType);
			SetDifferenceEntries(differences ?? new List<PropertyBinding>());
		}

		#region Public properties

		public IItemBase LocalItem { get { return _localItem; } private set { _localItem = value; } }

		public IItemBase ExternalItem { get { return _externalItem; } private set { _externalItem = value; } }

		/// <summary>
		/// The Guid of the item on either side; both sides carry the same one.
		/// </summary>
		public Guid Guid { get { return (LocalItem ?? ExternalItem).Guid; } }

		internal ManagerCore GetManager()
		{
			return _manager;
		}

		private void SetManager(ManagerCore manager)
		{
			_manager = manager;
		}

		internal List<PropertyBinding> GetDifferenceEntries()
		{
			return _differences;
		}

		private void SetDifferenceEntries(List<PropertyBinding> differences)
		{
			_differences = differences;
		}

		/// <summary>
		/// Gets the display text for the synchronisation direction of this conflict.
		/// </summary>
		/// <value>The direction text.</value>
		public string DirectionText
		{
			get
			{
				switch (_direction)
				{
					case SynchronisationDirection.Ignore:
						return StringTable.Lookup(-629293575);

					case SynchronisationDirection.Unknown:
						return StringTable.Lookup(-629293582);

					case SynchronisationDirection.UpdateExternal:
						return StringTable.Lookup(-629293812);

					case SynchronisationDirection.UpdateLocal:
						return StringTable.Lookup(-629293818);
				}

				// Any direction not listed above falls through to this generic text.
				return StringTable.Lookup(-629296050);
			}
		}

		/// <summary>
		/// Determines the synchronisation type for this conflict
		/// </summary>
		/// <value>The direction.</value>
		public SynchronisationDirection Direction
		{
			get { return _direction; }
			set
			{
				// A direction the current sync type cannot carry out is silently turned into
				// Ignore rather than rejected, so reading Direction back can differ from what was
				// set.
				if ((GetDirectionType() == SynchronizerDirectionType.Export) && (value == SynchronisationDirection.UpdateLocal))
				{
					// It is not possible to update the local version when we are only synchronising with external data.
					value = SynchronisationDirection.Ignore;
				}
				else if ((GetDirectionType() == SynchronizerDirectionType.Import) && (value == SynchronisationDirection.UpdateExternal))
				{
					// It is not possible to update the external version when we are only synchronising with local data.
					value = SynchronisationDirection.Ignore;
				}

				_direction = value;
			}
		}

		internal SynchronizerDirectionType GetDirectionType()
		{
			return _syncType;
		}

		internal void SetDirectionType(SynchronizerDirectionType syncType)
		{
			_syncType = syncType;
		}

		public string LocalText
		{
			get
			{
				return LocalItem != null ? LocalItem.ToString() : StringTable.Lookup(-629293808);
			}
		}

		public string ExternalText
		{
			get
			{
				return ExternalItem != null ? ExternalItem.ToString() : StringTable.Lookup(-629293808);
			}
		}

		public bool LocalMissing
		{
			get { return LocalItem == null; }
		}

		public bool ExternalMissing
		{
			get { return ExternalItem == null; }
		}

		internal bool IsLocalDeleted()
		{
			// Only Poco.Action carries a deleted flag; any other item type reports false here.
			Poco.Action action = LocalItem as Poco.Action;
			return action != null && action.IsDeleted;
		}

		internal bool IsExternalDeleted()
		{
			Poco.Action action = ExternalItem as Poco.Action;
			return action != null && action.IsDeleted;
		}

		public String ItemType
		{
			get
			{
				// Prefers the external item's type; throws if both items are null.
				return ExternalItem != null ? ExternalItem.GetType().Name : LocalItem.GetType().Name;
			}
		}

		#endregion Public properties

		#region Public methods

		/// <summary>
		/// Perform an add on the local item.
		/// </summary>
		/// <param name="synchronizer"></param>
		/// <param name="readOnlySync"></param>
		internal void AcceptExternalAddition(ISynchronizer synchronizer, bool readOnlySync)
		{
			IReferenceDataSynchronizer referenceDataSynchronizer = synchronizer as IReferenceDataSynchronizer;

			if (!readOnlySync)
			{
				// Copy any reference data.
				if (referenceDataSynchronizer != null)
				{
					List<IReference> references = GetReferencesToSynchronize(ExternalItem);

					foreach (IReference reference in references)
					{
						AddReferenceData(referenceDataSynchronizer, reference);
					}
				}
			}

			// Attached data is copied before the item is added, so the item never appears locally
			// without its files. A read-only sync adds the item but copies no data.
			GetManager().Items.Add(ExternalItem);
		}

		/// <summary>
		/// Perform a remove on the local item
		/// </summary>
		/// <param name="synchronizer"></param>
		/// <param name="readOnlySync"></param>
		internal void AcceptLocalDeletion(ISynchronizer synchronizer, bool readOnlySync)
		{
			IReferenceDataSynchronizer referenceDataSynchronizer = synchronizer as IReferenceDataSynchronizer;

			// Unlike the add paths, deletion ignores readOnlySync and always removes attached data
			// when the synchronizer supports it.
			if (referenceDataSynchronizer != null) // Optional Interface.
			{
				List<IReference> references = GetReferencesToSynchronize(LocalItem);

				foreach (IReference reference in references)
				{
					RemoveReferenceData(reference);
				}
			}

			// Remove the item.
			GetManager().Items.Remove(LocalItem);
		}

		/// <summary>
		/// Update the local version of the conflict.
		/// </summary>
		/// <param name="synchronizer"></param>
		/// <param name="readOnlySync"></param>
		internal void ReplaceLocalWithExternal(ISynchronizer synchronizer, bool readOnlySync)
		{
			IReferenceDataSynchronizer referenceDataSynchronizer = synchronizer as IReferenceDataSynchronizer;

			if (!readOnlySync)
			{
				// Copy any reference data.
				if (referenceDataSynchronizer != null)
				{
					// Compares the two reference lists with Contains, so equality of IReference
					// decides what counts as already present. A reference in both lists is neither
					// copied nor removed.
					List<IReference> references = GetReferencesToSynchronize(LocalItem);

					List<IReference> referencesToSync = GetReferencesToSynchronize(ExternalItem);

					// Add any new references.
					foreach (IReference reference in referencesToSync)
					{
						if (!references.Contains(reference))
						{
							// Only add data if there is some.
							AddReferenceData(referenceDataSynchronizer, reference);
						}
					}

					// Remove the old references.
					foreach (IReference reference in references)
					{
						if (!referencesToSync.Contains(reference))
						{
							RemoveReferenceData(reference);
						}
					}
				}
			}

			// Remove and add.
			GetManager().Items.Remove(LocalItem);
			GetManager().Items.Add(ExternalItem);
		}

		/// <summary>
		/// Add the item  to an external process.
		/// </summary>
		/// <param name="synchronizer"></param>
		/// <param name="readOnlySync"></param>
		internal void PushLocalAddition(ISynchronizer synchronizer, bool readOnlySync)
		{
			IReferenceDataSynchronizer referenceDataSynchronizer = synchronizer as IReferenceDataSynchronizer;

			if (!readOnlySync)
			{
				// See if there are any references.
				if (referenceDataSynchronizer != null)
				{
					List<IReference> references = GetReferencesToSynchronize(LocalItem);

					foreach (IReference reference in references)
					{
						// This overload reads from the local store and saves to the synchronizer,
						// the reverse of the overload taking the synchronizer first.
						AddReferenceData(reference, referenceDataSynchronizer);
					}
				}
			}

			synchronizer.AddItem(LocalItem);
		}

		/// <summary>
		/// Deleted the external item from the external process.
		/// </summary>
		/// <param name="synchronizer"></param>
		/// <param name="readOnlySync"></param>
		internal void PushExternalDeletion(ISynchronizer synchronizer, bool readOnlySync)
		{
			IReferenceDataSynchronizer referenceDataSynchronizer = synchronizer as IReferenceDataSynchronizer;

			if (referenceDataSynchronizer != null) // Optional
			{
				List<IReference> references = GetReferencesToSynchronize(ExternalItem);

				foreach (IReference reference in references)
				{
					DeleteReferenceData(reference, referenceDataSynchronizer);
				}
			}

			synchronizer.RemoveItem(ExternalItem);
		}

		/// <summary>
		/// Update the conflict on the external synchroniser.
		/// </summary>
		/// <param name="synchronizer"></param>
		/// <param name="readOnlySync"></param>
		internal void PushUpdate(ISynchronizer synchronizer, bool readOnlySync)
		{
			IReferenceDataSynchronizer referenceDataSynchronizer = synchronizer as IReferenceDataSynchronizer;

			if (!readOnlySync)
			{
				// Copy any reference data.
				if (referenceDataSynchronizer != null)
				{
					List<IReference> references = GetReferencesToSynchronize(LocalItem);

					List<IReference> referencesToSync = GetReferencesToSynchronize(ExternalItem);

					// Mirror of ReplaceLocalWithExternal: here the local list is the source, so
					// references only local are pushed and those only external are deleted
					// externally.
					foreach (IReference reference in references)
					{
						if (!referencesToSync.Contains(reference))
						{
							// Add any new references.
							AddReferenceData(reference, referenceDataSynchronizer);
						}
					}

					// Remove the old references.
					foreach (IReference reference in referencesToSync)
					{
						if (!references.Contains(reference))
						{
							DeleteReferenceData(reference, referenceDataSynchronizer);
						}
					}
				}
			}

			// The item update is sent after its attached data, whether or not the sync is
			// read-only.
			synchronizer.UpdateItem(LocalItem, ExternalItem);
		}


		/// <summary>
		/// Display a formatted string of the differences between items.
		/// </summary>
		/// <returns>The text.</returns>
		public string GetDifferences()
		{
			// A missing local item is checked first, so when both sides are missing the local
			// message wins.
			if (LocalMissing)
				return StringTable.Lookup(-629293778);

			if (ExternalMissing)
				return StringTable.Lookup(-629293774);

			// Joins entries with newlines; an empty difference list yields an empty string.
			var text = string.Empty;
			foreach (var diff in GetDifferenceEntries())
			{
				if (text.Length > 0) text += Environment.NewLine;
				text += diff.GetDescription();
			}
			return text;
		}

		#endregion Public methods

		#region Private methods

		/// <summary>
		/// Collect the references of an item that carry reference data.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns></returns>
		private static List<IReference> GetReferencesToSynchronize(IItemBase item)
		{
			// Collects attachments from Action references and, for a User, its image; other item
			// types give an empty list, never null.
			Poco.Action action = item as Poco.Action;
			List<IReference> result = new List<IReference>();

			if (action != null)
			{
				foreach (IReference reference in action.References)
				{
					result.Add(reference);
				}
			}

			Poco.User user = item as Poco.User;

			if (user != null)
			{
				if (user.ImageRaw != null)
				{
					// An image without a data key holds no data to copy and is left out.
					if (user.ImageRaw.DataKey != null)
					{
						result.Add(user.ImageRaw);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Add the reference data to the local system.
		/// </summary>
		/// <param name="referenceDataSynchronizer">The external synchronizer.</param>
		/// <param name="reference">The reference data.</param>
		private void AddReferenceData(IReferenceDataSynchronizer referenceDataSynchronizer, IReference reference)
		{
			// Null references and references without a data key are skipped rather than treated as
			// errors.
			if (reference != null)
			{
				if (reference.DataKey != null)
				{
					ReferenceData referenceData = referenceDataSynchronizer.LoadReferenceData(reference);

					// Update the data.
					GetManager().SetReferenceData(reference, referenceData.Data);
				}
			}
		}

		/// <summary>
		/// Update the external synchroniser.
		/// </summary>
		/// <param name="referenceDataSynchronizer">The external synchroniser</param>
		/// <param name="reference">The reference.</param>
		private void AddReferenceData(IReference reference, IReferenceDataSynchronizer referenceDataSynchronizer)
		{
			if (reference != null)
			{
				if (reference.DataKey != null)
				{
					// The key must also hold a value here, a stricter check than the local-side
					// overload makes.
					if (reference.DataKey.HasValue)
					{
						ReferenceData referenceData = null;

						referenceData = GetManager().GetReferenceData(reference);

						// Update the data.
						referenceDataSynchronizer.SaveReferenceData(reference, referenceData.Data);
					}
				}
			}
		}

		/// <summary>
		/// Remove any reference data from the synchroniser.
		/// </summary>
		/// <param name="reference">The reference.</param>
		private void RemoveReferenceData(IReference reference)
		{
			if (reference != null)
			{
				if (reference.DataKey != null)
				{
					GetManager().RemoveReferenceData(reference);
				}
			}
		}

		/// <summary>
		/// Delete the given reference data from the synchroniser.
		/// </summary>
		/// <param name="reference">The reference.</param>
		/// <param name="referenceDataSynchronizer">The external synchroniser.</param>
		private static void DeleteReferenceData(IReference reference, IReferenceDataSynchronizer referenceDataSynchronizer)
		{
			// Nothing is sent for references without a data key, matching the checks in the add
			// paths.
			if (reference != null)
			{
				if (reference.DataKey != null)
				{
					referenceDataSynchronizer.DeleteReferenceData(reference);
				}
			}
		}
		#endregion Private methods
	}
}
