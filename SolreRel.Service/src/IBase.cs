/*
 * Maps one installed-base row to a LINQ to SQL entity that also serializes as a data contract. It
 * owns two child collections, CustIBaseViews and Assignments, and holds foreign-key references to
 * a Customer and a City. Scalar setters raise PropertyChanging and PropertyChanged only when the
 * value differs. Each reference setter detaches from the old parent's IBases set, attaches to the
 * new one and copies that parent's key into the matching column. The attach/detach callbacks from
 * Initialize set the child's IBase1, which keeps both sides linked.
 */
namespace SolreRel.Service
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// The class name matches the table, so the key property is named Ibase1 and mapped back to the
	/// Ibase column explicitly.
	/// </summary>
	[DataContractAttribute()]
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.IBase")]
	public class IBase : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _Ibase1;
		
		private System.Nullable<int> _Post_code;
		
		private int _City;
		
		private string _Street;
		
		private string _HNr;
		
		private int _Customer;
		
		private System.Nullable<System.DateTime> _nextMaint;
		
		private string _Phone;
		
		private string _Info;
		
		private EntitySet<CustIBaseView> _CustIBaseViews;
		
		private EntitySet<Assignment> _Assignments;
		
		private EntityRef<Customer> _Customer1;
		
		private EntityRef<City> _City1;
		
		private bool serializing;
		
    public IBase()
    {
		this.Initialize();
    }

    /// <summary>
    /// Primary key with no guard; children copied this number into their own key field when linked,
    /// and changing it later does not update them.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Name="Ibase", Storage="_Ibase1", DbType="BigInt NOT NULL", IsPrimaryKey=true)]
    [DataMember(Order = 1)]
    public long Ibase1
    {
      get
      {
        return this._Ibase1;
      }
      set
      {
        if ((this._Ibase1 != value))
        {
          this.SendPropertyChanging();
          this._Ibase1 = value;
          this.SendPropertyChanged("Ibase1");
        }
      }
    }

	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Post_code", DbType="Int")]
    [DataMember(Order = 2)]
    public System.Nullable<int> Post_code
    {
      get
      {
        return this._Post_code;
      }
      set
      {
        if ((this._Post_code != value))
        {
          this.SendPropertyChanging();
          this._Post_code = value;
          this.SendPropertyChanged("Post_code");
        }
      }
    }
		
    /// <summary>
    /// Holds a City ID; the City1 reference below resolves through it.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_City", DbType="Int NOT NULL")]
    [DataMember(Order = 3)]
    public int City
    {
      get
      {
        return this._City;
      }
      set
      {
        if ((this._City != value))
        {
          // After City1 is loaded or assigned, the number may only change through City1, so a
          // direct write throws here.
          if (this._City1.HasLoadedOrAssignedValue)
          {
            throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
          }
          this.SendPropertyChanging();
          this._City = value;
          this.SendPropertyChanged("City");
        }
      }
    }
		
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Street", DbType="NVarChar(255)")]
    [DataMember(Order = 4)]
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
		
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HNr", DbType="NVarChar(255)")]
    [DataMember(Order = 5)]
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
		
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Customer", DbType="Int NOT NULL")]
    [DataMember(Order = 6)]
    public int Customer
    {
      get
      {
        return this._Customer;
      }
      set
      {
        if ((this._Customer != value))
        {
          // Same guard for the Customer column, which mirrors Customer1.Nr once that reference is
          // set.
          if (this._Customer1.HasLoadedOrAssignedValue)
          {
            throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
          }
          this.SendPropertyChanging();
          this._Customer = value;
          this.SendPropertyChanged("Customer");
        }
      }
    }
		
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nextMaint", DbType="DateTime")]
    [DataMember(Order = 7)]
    public System.Nullable<System.DateTime> nextMaint
    {
      get
      {
        return this._nextMaint;
      }
      set
      {
        if ((this._nextMaint != value))
        {
          this.SendPropertyChanging();
          this._nextMaint = value;
          this.SendPropertyChanged("nextMaint");
        }
      }
    }
		
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Phone", DbType="VarChar(255)")]
    [DataMember(Order = 8)]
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
		
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Info", DbType="VarChar(255)")]
    [DataMember(Order = 9)]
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
		
    /// <summary>
    /// Joins this row's Ibase1 to each view's Ibase. It is serialized only when loaded or assigned,
    /// because the getter returns null otherwise during serialization.
    /// </summary>
    [global::System.Data.Linq.Mapping.AssociationAttribute(Name="IBase_CustIBaseView", Storage="_CustIBaseViews", ThisKey="Ibase1", OtherKey="Ibase")]
    [DataMember(Order = 10, EmitDefaultValue=false)]
    public EntitySet<CustIBaseView> CustIBaseViews
    {
        get
        {
            // Returning null here, together with EmitDefaultValue=false, omits the member instead
            // of triggering a deferred load while serializing.
            if (this.serializing && !this._CustIBaseViews.HasLoadedOrAssignedValues)
            {
                return null;
            }
            return this._CustIBaseViews;
        }
        set
        {
            // Assign keeps the EntitySet created in Initialize, so its callbacks still fire for
            // every item added or removed.
            this._CustIBaseViews.Assign(value);
        }
    }
		
    [global::System.Data.Linq.Mapping.AssociationAttribute(Name="IBase_Assignment", Storage="_Assignments", ThisKey="Ibase1", OtherKey="IBase")]
    [DataMember(Order = 11, EmitDefaultValue=false)]
    public EntitySet<Assignment> Assignments
    {
        get
        {
            if (this.serializing && !this._Assignments.HasLoadedOrAssignedValues)
            {
                return null;
            }
            return this._Assignments;
        }
        set
        {
            this._Assignments.Assign(value);
        }
    }
		
    /// <summary>
    /// Not a DataMember, so the Customer entity stays out of serialized output; only the Customer
    /// number is sent.
    /// </summary>
    [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Customer_IBase", Storage="_Customer1", ThisKey="Customer", OtherKey="Nr", IsForeignKey=true)]
    public Customer Customer1
    {
      get
      {
        return this._Customer1.Entity;
      }
      set
      {
        Customer previousValue = this._Customer1.Entity;
        // A still-unassigned reference passes even for null, so the first assignment always
        // records the reference as assigned.
        if (((previousValue != value) 
                    || (this._Customer1.HasLoadedOrAssignedValue == false)))
        {
          this.SendPropertyChanging();
          if ((previousValue != null))
          {
            // Clearing first makes the re-entrant call from Customer.IBases.Remove find nothing
            // left to detach.
            this._Customer1.Entity = null;
            previousValue.IBases.Remove(this);
          }
          this._Customer1.Entity = value;
          if ((value != null))
          {
            value.IBases.Add(this);
            // Writes the field, not Customer, because the guard there would throw once the
            // reference is set. A customer with Nr 7 leaves Customer at 7.
            this._Customer = value.Nr;
          }
          else
          {
            // Setting Customer1 to null leaves the column at 0, while the column itself is
            // declared NOT NULL.
            this._Customer = default(int);
          }
          this.SendPropertyChanged("Customer1");
        }
      }
    }
		
    /// <summary>
    /// Same pattern as Customer1, keyed on City.ID and kept in step with City.IBases.
    /// </summary>
    [global::System.Data.Linq.Mapping.AssociationAttribute(Name="City_IBase", Storage="_City1", ThisKey="City", OtherKey="ID", IsForeignKey=true)]
    public City City1
    {
      get
      {
        return this._City1.Entity;
      }
      set
      {
        City previousValue = this._City1.Entity;
        if (((previousValue != value) 
                    || (this._City1.HasLoadedOrAssignedValue == false)))
        {
          this.SendPropertyChanging();
          if ((previousValue != null))
          {
            this._City1.Entity = null;
            previousValue.IBases.Remove(this);
          }
          this._City1.Entity = value;
          if ((value != null))
          {
            value.IBases.Add(this);
            // For example, a City with ID 3 stores 3 in the City column, bypassing that property's
            // guard.
            this._City = value.ID;
          }
          else
          {
            this._City = default(int);
          }
          this.SendPropertyChanged("City1");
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
		
    /// <summary>
    /// Fired by CustIBaseViews.Add; setting the view's IBase1 also copies Ibase1 into the view's
    /// Ibase field.
    /// </summary>
    private void attach_CustIBaseViews(CustIBaseView entity)
    {
        this.SendPropertyChanging();
        entity.IBase1 = this;
    }
		
    /// <summary>
    /// Fired by Remove; the view's setter then resets its Ibase to 0.
    /// </summary>
    private void detach_CustIBaseViews(CustIBaseView entity)
    {
        this.SendPropertyChanging();
        entity.IBase1 = null;
    }
		
    /// <summary>
    /// Assignments get the same two-way linking through their own IBase1 property.
    /// </summary>
    private void attach_Assignments(Assignment entity)
    {
        this.SendPropertyChanging();
        entity.IBase1 = this;
    }
		
    private void detach_Assignments(Assignment entity)
    {
        this.SendPropertyChanging();
        entity.IBase1 = null;
    }
		
    /// <summary>
    /// Both references start unloaded, so the first assignment of Customer1 or City1 passes the
    /// setter check even when the value is null.
    /// </summary>
    private void Initialize()
    {
		this._CustIBaseViews = new EntitySet<CustIBaseView>(new Action<CustIBaseView>(this.attach_CustIBaseViews), new Action<CustIBaseView>(this.detach_CustIBaseViews));
		this._Assignments = new EntitySet<Assignment>(new Action<Assignment>(this.attach_Assignments), new Action<Assignment>(this.detach_Assignments));
		this._Customer1 = default(EntityRef<Customer>);
		this._City1 = default(EntityRef<City>);
    }
	
				/// <summary>
				/// Needed because deserialization skips the constructor, which would leave both
				/// sets null and break Assign in the collection setters.
				/// </summary>
				[global::System.Runtime.Serialization.OnDeserializing()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			Initialize();
		}

		/// <summary>
		/// Raised before members are read, so the collection getters can return null for unloaded
		/// sets; OnSerialized clears the flag again afterwards.
		/// </summary>
		[global::System.Runtime.Serialization.OnSerializing()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			serializing = true;
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Runtime.Serialization.OnSerialized()]
		public void OnSerialized(StreamingContext context)
		{
			serializing = false;
		}

					}
}
#pragma warning restore 1591
