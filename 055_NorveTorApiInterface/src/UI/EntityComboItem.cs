using System.Diagnostics.CodeAnalysis;

namespace NorveTor.ApiInterface.UI
{
	/// <summary>
	/// Represents an individual Entity in RENBEREN Job/Vendor/Client Combo Box list.
	/// </summary>
	public class EntityComboItem
	{
		private int _entityId;
		private string _entityName;

		public EntityComboItem(int entityID, string entityName)
		{
			this.EntityID = entityID;
			this.EntityName = entityName;
		}

		/// <summary>
		/// The EntityID for the given <see cref="EntityComboItem"/>.
		/// </summary>
		public int EntityID
		{
			get { return _entityId; }
			// Setters are private, so an item cannot change after it is built and the list text
			// stays in step with its ID and name.
			private set { _entityId = value; }
		}

		public string EntityName
		{
			get { return _entityName; }
			private set { _entityName = value; }
		}

		/// <summary>
		/// Displays <see cref="EntityComboItem"/>'s Data in ComboBox.
		/// </summary>
		public override string ToString()
		{
			// The combo box shows this text, so an item for ID 12 named "Acme" reads "12 - Acme".
			// Changing the format changes what users see and pick from.
			return string.Format("{0} - {1}", this.EntityID, this.EntityName);
		}
	}	
}
