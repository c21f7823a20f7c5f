/*
 * Maps one row of dbo.Message for LINQ to SQL and for WCF data contracts, with a Guid key, the
 * text and two timestamps. Setters raise PropertyChanging and PropertyChanged only when the value
 * really changes, which is how the DataContext notices edits. The entity has no associations, so
 * Initialize is empty.
 */
namespace SolreRel.Service
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	
	/// <summary>
	/// LINQ to SQL entity for dbo.Message: a note shown to every user until ValidTo. The client
	/// chooses the id.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[Table(Name="dbo.Message")]
	public class Message : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Nothing in this class assigns the key; it has to be set before the row is inserted.
		/// </summary>
		private System.Guid _id;
		
		/// <summary>
		/// Nullable text of any length.
		/// </summary>
		private string _Messagetext;
		
		/// <summary>
		/// Both dates are NOT NULL. An unset DateTime lies below the lowest value SQL Server's
		/// datetime type accepts, so both dates need setting before insert.
		/// </summary>
		private System.DateTime _PostingDate;
		
		private System.DateTime _ValidTo;
		

		public Message()
		{
			this.Initialize();
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[Column(Storage="_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("id");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[Column(Storage="_Messagetext", DbType="NVarChar(MAX)")]
		public string Messagetext
		{
			get
			{
				return this._Messagetext;
			}
			set
			{
				if ((this._Messagetext != value))
				{
					this.SendPropertyChanging();
					this._Messagetext = value;
					this.SendPropertyChanged("Messagetext");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		[Column(Storage="_PostingDate", DbType="DateTime NOT NULL")]
		public System.DateTime PostingDate
		{
			get
			{
				return this._PostingDate;
			}
			set
			{
				if ((this._PostingDate != value))
				{
					this.SendPropertyChanging();
					this._PostingDate = value;
					this.SendPropertyChanged("PostingDate");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		[Column(Storage="_ValidTo", DbType="DateTime NOT NULL")]
		public System.DateTime ValidTo
		{
			get
			{
				return this._ValidTo;
			}
			set
			{
				if ((this._ValidTo != value))
				{
					this.SendPropertyChanging();
					this._ValidTo = value;
					this.SendPropertyChanged("ValidTo");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(global::System.Runtime.Serialization.StreamingContext context)
		{
			// DataContractSerializer skips the constructor, so this hook runs Initialize in its
			// place.
			this.Initialize();
		}
		
		private void Initialize()
		{
		}
	}
}
