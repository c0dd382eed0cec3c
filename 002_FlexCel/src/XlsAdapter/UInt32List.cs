using System;
using System.Collections;

namespace FlexCel.XlsAdapter
{
	///<summary>
	///A strongly typed ArrayList of Integers, without the overhead of boxing it.
    ///</summary>
	internal class UInt32List : ICloneable
	{
		#region Private Variables

		private uint[] items;
		private int count;
		
		/// <summary>
		/// version changes on every mutation and is not serialized.
		/// </summary>
		[NonSerialized]
		private int version = 0;

		#endregion

		#region Public Methods

		///<summary>
		///Constructs a new instance of the <see cref='UInt32List'/> class using the default initial capacity. 
		///</summary>
		public UInt32List() 
		{
			items = new uint[16]; // Default list size is 16!
		}

		///<summary>
		///Constructs a new instance of the <see cref='UInt32List'/> class using the specified initial capacity. 
		///</summary>
		///<param name="capacity">The initial buffer size. </param>
		public UInt32List(int capacity) 
		{
			if (capacity < 0)
                throw new ArgumentOutOfRangeException("capacity");

			items = new uint[capacity];
		}

		#endregion

		#region Protected Methods

		///<summary>
		///Provides read access to the internal storage array. 
		///</summary>
		protected virtual uint[] InnerArray 
		{
			get 
			{ 
				return items; 
			}
		}

		#endregion

		#region Public Properties

		///<summary>
		///Gets or sets the information needed to allocate memory for a list.
		///</summary>
		///<value>
		///                    Gets or sets the total number of elements the internal data structure can hold without resizing.
		///                </value>
		///<remarks>
		///                    <para> <see cref='UInt32List.Capacity'/> is the number of elements that the <see cref='UInt32List'/> 
		///                    can store. If the capacity needs to be increased to accommodate 
		///                    new elements, the memory for the buffer will be reallocated, and 
		///                    existing elements will be copied to the new buffer.</para> 
		///                
		///                    <para>If the value of <see cref='UInt32List.Capacity'/> is set to zero, the internal array is replaced with
		///                    a default-sized array.</para>
		///                
		///                </remarks>
		public virtual int Capacity 
		{
			get 
			{ 
				return items.Length; 
			}

			set 
			{
				// Setting the current capacity does nothing, and a value below Count throws. A
				// value of 0 can only pass when the list is empty, and it resets the buffer to 16
				// slots.
				if (value == items.Length) return;

				if (value < count)
				{
					#region Throw Not Valid Capacity
					throw new ArgumentOutOfRangeException("value");
					#endregion
				}

				if (value == 0) 
				{
                    items = new uint[16]; // Default list size is 16!
				} 
				else 
				{
					uint[] newItems = new uint[value];
					Array.Copy(items, 0, newItems, 0, count);
					items = newItems;
				}
			}
		}

		///<summary>
		///Gets the number of elements actually contained in the list.
		///</summary>
		public virtual int Count 
		{
			get 
			{ 
				return count; 
			}
		}

		///<summary>
		///Gets a value indicating whether the list has a fixed size.
		///</summary>
		public virtual bool IsFixedSize 
		{
			get 
			{ 
				return false; 
			}
		}

		///<summary>
		///Gets a value indicating whether the list is read-only.
		///</summary>
		public virtual bool IsReadOnly 
		{
			get 
			{ 
				return false; 
			}
		}

		///<summary>
		///Gets or sets the element at the specified index.
		///</summary>
		public virtual uint this[int index] 
		{
			get 
			{
				return items[index];
			}

			set 
			{
				// The setter only replaces existing elements; it never extends the list.
				Validate(index);
				version++;
				items[index] = value;
			}
		}

		///<summary>
		///Gets an object that can be used to synchronize access to the <see cref='UInt32List'/>.
		///</summary>
		public virtual object SyncRoot 
		{
			get 
			{
				return this;
			}
		}
			
		#endregion

		#region Public Methods

		///<summary>
		///Adds an value to the end of the <see cref='UInt32List'/>.
		///</summary>
		///<returns>The index at which the value has been added.</returns>
		public virtual int Add(uint value) 
		{
			if (count == items.Length) EnsureCapacity(count + 1);
			version++;
			items[count] = value;
			// Returns the index of the new element, taken before count is incremented.
			return count++;
		}

		///<summary>
		///Adds the elements of a <see cref='UInt32List'/> to the end of this <see cref='UInt32List'/>.
		///</summary>
		public virtual void AddRange(UInt32List collection) 
		{
			if (collection == null)
			{
                #region Throw Null Value
                throw new ArgumentNullException("collection");
                #endregion
			}

			if (collection.Count == 0) return;
			if (count + collection.Count > items.Length) EnsureCapacity(count + collection.Count);
			version++;			
			// Reads through InnerArray so that a subclass override supplies the source. Only the
			// first collection.Count items are copied.
			Array.Copy(collection.InnerArray, 0, items, count, collection.Count);
			count += collection.Count;
		}

		///<summary>
		///Adds the elements of an integer array to the end of this <see cref='UInt32List'/>.
		///</summary>
		public virtual void AddRange(uint[] array) 
		{
			if (array == null)
			{
				#region Throw Null Value
				throw new ArgumentNullException("array");
				#endregion
			}

			if (array.Length == 0) return;
			if (count + array.Length > items.Length) EnsureCapacity(count + array.Length);
			version++;			
			Array.Copy(array, 0, items, count, array.Length);
			count += array.Length;
		}
		
		///<summary>
		///Removes all elements from the <see cref='UInt32List'/>.
		///</summary>
		public virtual void Clear() 
		{
			if (count == 0) return;
			version++;
			// Zeroes the used slots and keeps the capacity.
			Array.Clear(items, 0, count); 
			count = 0;
		}
		
		///<summary>
		///Creates a shallow copy of the <see cref='UInt32List'/>.
		///</summary>
		public virtual object Clone() 
		{
			// The clone's capacity equals count. An empty clone gets a zero-length buffer, and its
			// first Add grows it to 16 through EnsureCapacity.
			UInt32List la = new UInt32List(count);
			Array.Copy(items, 0, la.items, 0, count);
			la.count = count;
			la.version = version;

			return la;
		}

		///<summary>
		///Searches for the specified value and returns the zero-based index of the 
		///first occurrence within the entire <see cref='UInt32List'/>.
		///</summary>
		///<returns>
		///                    The zero-based index of the first occurrence of <paramref name="value"/>
		///                    within the entire the <see cref='UInt32List'/>, if found; otherwise, -1.
		///                </returns>
		public virtual int IndexOf(uint value) 
		{
			return Array.IndexOf(items, value, 0, count);
		}
	
		///<summary>
		///Inserts a element into the <see cref='UInt32List'/> at the specified index.
		///</summary>
		///<param name="index">The zero-based index at which <paramref name="value"/> should be inserted.</param>
		///<param name="value">The value to insert. </param>
		public virtual void Insert(int index, uint value) 
		{
			if (index < 0) 
			{
				#region Throw Negative Index
                throw new ArgumentOutOfRangeException("index");
				#endregion
			}

			// index == count is allowed and appends at the end.
			if (index > count) 
			{
				#region Throw Beyond the end position
				throw new ArgumentOutOfRangeException("index");
				#endregion
			}

			if (count == items.Length) EnsureCapacity(count + 1);
			version++;
			if (index < count) 
			{
				// Shifts the tail right by one. Array.Copy handles overlapping source and
				// destination ranges.
				Array.Copy(items, index, items, index + 1, count - index);
			}
			items[index] = value;
			count++;
		}
		
		///<summary>
		///Removes the first occurrence of a specific value from the <see cref='UInt32List'/>.
		///</summary>
		///<param name="value">The value to remove from the <see cref='UInt32List'/>. </param> 
		public virtual void Remove(uint value) 
		{
			int index = IndexOf(value);
			if (index >= 0) RemoveAt(index);
		}
		
		///<summary>
		///Removes the element at the specified index of the <see cref='UInt32List'/>.
		///</summary>
		public virtual void RemoveAt(int index) 
		{
			Validate(index);
			version++;
			// count is decremented first. The tail moves left only when the removed item was not
			// the last one, and the freed last slot is zeroed.
			if (index < --count) 
			{
				Array.Copy(items, index + 1, items, index, count - index);
			}
			items[count] = 0;
		}
		
		///<summary>
		///Removes a range of elements from the <see cref='UInt32List'/>.
		///</summary>
		///<param name="index">The zero-based starting index of the range of elements to remove.</param> 
		///<param name="count">The number of elements to remove.</param>
		public virtual void RemoveRange(int index, int count) 
		{
			if (index < 0) 
			{
				#region Throw Negative Index
				throw new ArgumentOutOfRangeException("index");
				#endregion
			}

			if (count < 0) 
			{
                #region Throw Negative Count
                throw new ArgumentOutOfRangeException("count");
                #endregion
			}

			// For example, with count 5, RemoveRange(3, 2) is valid and RemoveRange(3, 3) throws.
			if (index + count > this.count) 
			{
				#region Throw Invalid Arguments
				throw new ArgumentException("Arguments denote invalid range of elements.");
				#endregion
			}

			if (count == 0) return;
			version++;
			// count is reduced first, so this.count - index is the number of trailing items to
			// move down.
			this.count -= count;
			if (index < this.count) 
			{
				Array.Copy(items, index + count, items, index, this.count - index);
			}
			Array.Clear(items, this.count, count); 
		}
		
		///<summary>
		///Reverses the order of the elements in the range of the <see cref='UInt32List'/>.
		///</summary>
		public virtual void Reverse() 
		{
			if (count <= 1) return;
			version++;
			Array.Reverse(items, 0, count);
		}

		///<summary>
		///Reverses the order of the elements in the specified range in the <see cref='UInt32List'/>.
		///</summary>
		///<param name="index">The zero-based starting index of the range of elements to reverse.</param> 
		///<param name="count">The number of elements in the range to reverse.</param>
		public virtual void Reverse(int index, int count) 
		{
			if (index < 0) 
			{
				#region Throw Negative Index
				throw new ArgumentOutOfRangeException("index");
				#endregion
			}

			if (count < 0) 
			{
				#region Throw Negative Count
				throw new ArgumentOutOfRangeException("count");
				#endregion
			}

			if (index + count > this.count) 
			{
				#region Throw Invalid Arguments
				throw new ArgumentException("Arguments denote invalid range of elements.");
				#endregion
			}

			// A range of 0 or 1 elements is left unchanged and does not change version.
			if (count <= 1 || this.count <= 1) return;
			version++;
			Array.Reverse(items, index, count);
		}

		///<summary>
		///Sorts the elements in the entire <see cref='UInt32List'/> using the specified <see cref='IComparer'/> object.
		///</summary>
		///<param name="comparer">The <see cref='IComparer'/> object to use when comparing elements.</param> 
		public virtual void Sort(IComparer comparer) 
		{
			if (count <= 1) return;
			version++;
			Array.Sort(items, 0, count, comparer);
		}

		///<summary>
		///Sorts the elements in a range of elements in <see cref='UInt32List'/> using the specified comparer.
		///</summary>
		///<param name="index">The zero-based starting index of the range to sort.</param> 
		///<param name="count">The number of elements in the range to sort.</param>
		///<param name="comparer">The <see cref='IComparer'/> object to use when comparing elements.</param> 
		public virtual void Sort(int index, int count, IComparer comparer) 
		{
			if (index < 0) 
			{
				#region Throw Negative Index
                throw new ArgumentOutOfRangeException("index");
                #endregion
			}

			if (count < 0) 
			{
				#region Throw Negative Count
				throw new ArgumentOutOfRangeException("count");
				#endregion
			}

			if (index + count > this.count) 
			{
				#region Throw Invalid Arguments
				throw new ArgumentException("Arguments denote invalid range of elements.");
				#endregion
			}

			if (count <= 1 || this.count <= 1) return;
			version++;
			Array.Sort(items, index, count, comparer);
		}

		///<summary>
		///Copies the <see cref='UInt32List'/> to a new array.
		///</summary>
		///<returns> An array containing copies of the elements of the <see cref='UInt32List'/>.</returns>
		public virtual uint[] ToArray() 
		{
			uint[] result = new uint[count];
			Array.Copy(items, 0, result, 0, count);
			return result;
		}

		///<summary>
		///Sets the capacity to the actual number of elements in the <see cref='UInt32List'/>.
		///</summary>
		public virtual void TrimToSize() 
		{
			// An empty list with a non-empty buffer ends up with 16 slots, not 0, because setting
			// Capacity to 0 resets it to the default size.
			this.Capacity = count;
		}

		#endregion

		#region Private Methods

		private void EnsureCapacity(int min)
		{
			// Capacity doubles, 16 to 32 to 64. If min is larger, it jumps straight to min: 16
			// used slots plus an AddRange of 40 gives 56, not 32.
			int newCapacity = items.Length == 0? 16 : items.Length * 2;
			if (newCapacity < min) newCapacity = min;

			Capacity = newCapacity;
		}

		private void Validate(int index)
		{
			// Valid indices are 0 to Count - 1; slots beyond Count are rejected even when the
			// buffer is larger.
			if (index < 0 || index >= count) 
			{
				#region Throw Invalid Argument
				throw new ArgumentOutOfRangeException("index");
				#endregion
			}
		}

		#endregion
	}
}
