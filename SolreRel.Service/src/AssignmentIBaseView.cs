/*
 * Maps one row of the dbo.AssignmentIBaseView view for LINQ to SQL and for WCF data contracts. It
 * places an assignment's columns in a single flat row, together with contact fields and two sets
 * of address columns. Unlike Assignment it has no associations: Employee and Ibase are plain
 * values, so their setters never throw and changing them moves nothing between collections. Every
 * setter follows one pattern. It returns early on an equal value; otherwise it raises
 * PropertyChanging with the shared empty arguments, stores the field and raises PropertyChanged
 * with the property's name. Initialize has nothing to reset; it only keeps the constructor and the
 * deserialization hook on the same path.
 */
namespace SolreRel.Service
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	
	/// <summary>
	/// LINQ to SQL entity for the view dbo.AssignmentIBaseView: an assignment with its installed base and customer.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[Table(Name="dbo.AssignmentIBaseView")]
	public class AssignmentIBaseView : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One instance serves every changing notification; its empty name tells listeners only
		/// that something is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Marked as the primary key, so the DataContext's identity cache returns one object per
		/// Id. If the view yields several rows with the same Id, the later rows come back as the
		/// first row's object.
		/// </summary>
		private long _Id;
		
		/// <summary>
		/// No reference guards this column here, so any string can be set; the VarChar(10) length
		/// is left to the database.
		/// </summary>
		private string _Employee;
		
		private System.DateTime _FromDate;
		
		private System.DateTime _ToDate;
		
		/// <summary>
		/// Not nullable, unlike Assignment.IBase, so reading a row whose Ibase is NULL fails during
		/// materialization instead of giving null.
		/// </summary>
		private long _Ibase;
		
		private short _Type;
		
		private bool _fix;
		
		/// <summary>
		/// Id through State carry the same database types as the Assignment columns of the same
		/// names. The only exception is Ibase, which is not nullable here, so a nullable
		/// Assignment.IBase needs a value check before it is copied in.
		/// </summary>
		private int _State;
		
		/// <summary>
		/// Name, Phone and Info are nullable text; Info is NVarChar(MAX) and so has no length
		/// bound.
		/// </summary>
		private string _Name;
		
		private string _Phone;
		
		private string _Info;
		
		private string _Street;
		
		private string _HNr;
		
		/// <summary>
		/// Post codes are held as nullable ints, null where the row has none.
		/// </summary>
		private System.Nullable<int> _Post_code;
		
		private string _City;
		
		/// <summary>
		/// CStreet, CHNr, CPost_code and CCity repeat the types of Street, HNr, Post_code and City
		/// as a second, separate address.
		/// </summary>
		private string _CStreet;
		
		private string _CHNr;
		
		private System.Nullable<int> _CPost_code;
		
		private string _CCity;
		

		public AssignmentIBaseView()
		{
			this.Initialize();
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[Column(Storage="_Id", DbType="BigInt NOT NULL", IsPrimaryKey=true)]
		public long Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[Column(Storage="_Employee", DbType="VarChar(10)")]
		public string Employee
		{
			get
			{
				return this._Employee;
			}
			set
			{
				// Strings compare by value here, so setting equal text raises no events.
				if ((this._Employee != value))
				{
					this.SendPropertyChanging();
					this._Employee = value;
					this.SendPropertyChanged("Employee");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		[Column(Storage="_FromDate", DbType="DateTime NOT NULL")]
		public System.DateTime FromDate
		{
			get
			{
				return this._FromDate;
			}
			set
			{
				if ((this._FromDate != value))
				{
					this.SendPropertyChanging();
					this._FromDate = value;
					this.SendPropertyChanged("FromDate");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		[Column(Storage="_ToDate", DbType="DateTime NOT NULL")]
		public System.DateTime ToDate
		{
			get
			{
				return this._ToDate;
			}
			set
			{
				if ((this._ToDate != value))
				{
					this.SendPropertyChanging();
					this._ToDate = value;
					this.SendPropertyChanged("ToDate");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		[Column(Storage="_Ibase", DbType="BigInt NOT NULL")]
		public long Ibase
		{
			get
			{
				return this._Ibase;
			}
			set
			{
				if ((this._Ibase != value))
				{
					this.SendPropertyChanging();
					this._Ibase = value;
					this.SendPropertyChanged("Ibase");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		[Column(Storage="_Type", DbType="SmallInt NOT NULL")]
		public short Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				if ((this._Type != value))
				{
					this.SendPropertyChanging();
					this._Type = value;
					this.SendPropertyChanged("Type");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		[Column(Storage="_fix", DbType="Bit NOT NULL")]
		public bool fix
		{
			get
			{
				return this._fix;
			}
			set
			{
				if ((this._fix != value))
				{
					this.SendPropertyChanging();
					this._fix = value;
					this.SendPropertyChanged("fix");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		[Column(Storage="_State", DbType="Int NOT NULL")]
		public int State
		{
			get
			{
				return this._State;
			}
			set
			{
				if ((this._State != value))
				{
					this.SendPropertyChanging();
					this._State = value;
					this.SendPropertyChanged("State");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		[Column(Storage="_Name", DbType="NVarChar(255)")]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
		[Column(Storage="_Phone", DbType="NVarChar(50)")]
		public string Phone
		{
			get
			{
				return this._Phone;
			}
			set
			{
				if ((this._Phone != value))
				{
					this.SendPropertyChanging();
					this._Phone = value;
					this.SendPropertyChanged("Phone");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
		[Column(Storage="_Info", DbType="NVarChar(MAX)")]
		public string Info
		{
			get
			{
				return this._Info;
			}
			set
			{
				if ((this._Info != value))
				{
					this.SendPropertyChanging();
					this._Info = value;
					this.SendPropertyChanged("Info");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
		[Column(Storage="_Street", DbType="NVarChar(255)")]
		public string Street
		{
			get
			{
				return this._Street;
			}
			set
			{
				if ((this._Street != value))
				{
					this.SendPropertyChanging();
					this._Street = value;
					this.SendPropertyChanged("Street");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
		[Column(Storage="_HNr", DbType="NVarChar(50)")]
		public string HNr
		{
			get
			{
				return this._HNr;
			}
			set
			{
				if ((this._HNr != value))
				{
					this.SendPropertyChanging();
					this._HNr = value;
					this.SendPropertyChanged("HNr");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=14)]
		[Column(Storage="_Post_code", DbType="Int")]
		public System.Nullable<int> Post_code
		{
			get
			{
				return this._Post_code;
			}
			set
			{
				// Nullable comparison treats two nulls as equal and null as different from any
				// number, so clearing a set post code raises both events.
				if ((this._Post_code != value))
				{
					this.SendPropertyChanging();
					this._Post_code = value;
					this.SendPropertyChanged("Post_code");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=15)]
		[Column(Storage="_City", DbType="NVarChar(255)")]
		public string City
		{
			get
			{
				return this._City;
			}
			set
			{
				if ((this._City != value))
				{
					this.SendPropertyChanging();
					this._City = value;
					this.SendPropertyChanged("City");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=16)]
		[Column(Storage="_CStreet", DbType="NVarChar(255)")]
		public string CStreet
		{
			get
			{
				return this._CStreet;
			}
			set
			{
				if ((this._CStreet != value))
				{
					this.SendPropertyChanging();
					this._CStreet = value;
					this.SendPropertyChanged("CStreet");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=17)]
		[Column(Storage="_CHNr", DbType="NVarChar(50)")]
		public string CHNr
		{
			get
			{
				return this._CHNr;
			}
			set
			{
				if ((this._CHNr != value))
				{
					this.SendPropertyChanging();
					this._CHNr = value;
					this.SendPropertyChanged("CHNr");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=18)]
		[Column(Storage="_CPost_code", DbType="Int")]
		public System.Nullable<int> CPost_code
		{
			get
			{
				return this._CPost_code;
			}
			set
			{
				if ((this._CPost_code != value))
				{
					this.SendPropertyChanging();
					this._CPost_code = value;
					this.SendPropertyChanged("CPost_code");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=19)]
		[Column(Storage="_CCity", DbType="NVarChar(255)")]
		public string CCity
		{
			get
			{
				return this._CCity;
			}
			set
			{
				if ((this._CCity != value))
				{
					this.SendPropertyChanging();
					this._CCity = value;
					this.SendPropertyChanged("CCity");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Does nothing when nobody has subscribed.
		/// </summary>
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
			this.Initialize();
		}
		
		/// <summary>
		/// Empty because the entity holds no EntityRef or EntitySet fields that would need
		/// resetting.
		/// </summary>
		private void Initialize()
		{
		}
	}
}
