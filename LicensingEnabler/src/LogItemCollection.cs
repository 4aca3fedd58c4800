using System;
using System.Collections;

namespace EnableLicensing
{
	/// <summary>
	/// A collection that stores <see cref='LogItem'/> objects.
	/// </summary>
	public class LogItemCollection : CollectionBase 
	{
		/// <summary>
		/// Initializes a new instance of <see cref='LogItemCollection'/>.
		/// </summary>
		public LogItemCollection()		
		{
		}

		public LogItemCollection(LogItemCollection logValue)
		{
			this.AddRange(logValue);
		}
		
		public LogItemCollection(LogItem[] logValue)		
		{
			this.AddRange(logValue);
		}

		#region Properties
		/// <summary>
		/// Represents the entry at the specified index of the
		/// <see cref='LogItem'/>.
		/// </summary>
		/// <param name='intIndex'><para>The zero-based index of the entry to locate in 
		/// the collection.</para></param>
		/// <value>
		/// <para> The entry at the specified index of the collection.</para>
		/// </value>
		public LogItem this[int intIndex] 
		{
			get 
			{
				return ((LogItem)(List[intIndex]));
			}
			set 
			{
				List[intIndex] = value;
			}
		}

		#endregion
		

		#region Methods
		/// <summary>
		/// <para>Adds a <see cref='LogItem'/> with the specified value to 
		/// the
		/// <see cref='LogItemCollection'/> .</para>
		/// </summary>
		/// <param name='logValue'>The <see cref='LogItem'/> to add.</param>
		/// <returns>
		/// <para>The index at which the new element was inserted.</para>
		/// </returns>
		public int Add(LogItem logValue) 
		{
			return List.Add(logValue);
		}
                                                           
		/// <summary>
		/// <para>Copies the elements of an array to the end of the <see cref='LogItemCollection'/>.</para>
		/// </summary>
		/// <param name='logValue'>
		/// An array of type <see cref='LogItem'/> containing the objects to 
		/// add to the collection.
		/// </param>
		public void AddRange(LogItem[] logValue) 
		{
			// Add each LogItem to list
			for (int i = 0; i < logValue.Length; i = i + 1) 
			{
				this.Add(logValue[i]);
			}
		}
		/// <summary>
		/// Adds the contents of another <see cref='LogItemCollection'/> to the end of the 
		/// collection.
		/// </summary>
		/// <param name='logValue'>
		/// A <see cref='LogItemCollection'/> containing the objects to add to 
		/// the collection.
		/// </param>
		public void AddRange(LogItemCollection logValue) 
		{
			// Add each LogItem to list
			for (int i = 0; i < logValue.Count; i = i + 1) 
			{
				this.Add(logValue[i]);
			}
		}

		/// <summary>
		/// <para>Gets a value indicating whether the 
		/// <see cref='LogItemCollection'/> contains the specified
		/// <see cref='LogItem'/>.</para>
		/// </summary>
		/// <param name='logValue'>The <see cref='LogItem'/> to locate.</param>
		/// <returns>
		/// <para><see langword='true'/> if the <see cref='LogItem'/> is contained in the collection; 
		/// otherwise, <see langword='false'/>.</para>
		/// </returns>
		public bool Contains(LogItem logValue) 
		{
			return List.Contains(logValue);
		}
		/// <summary>
		/// <para>Copies the <see cref='LogItemCollection'/> values to a one-dimensional <see cref='System.Array'/> instance at the 
		/// specified index.</para>
		/// </summary>
		/// <param name='logArray'><para>The one-dimensional <see cref='System.Array'/> that is the destination of the values copied from <see cref='LogItemCollection'/>.</para></param>
		/// <param name='intIndex'>The index in <paramref name='logArray'/> where copying begins.</param>
		/// <exception cref='System.ArgumentException'><para><paramref name='logArray'/> is multidimensional. </para> <para>-or-</para> <para>The number of elements in the <see cref='LogItemCollection'/> is greater than the available space between <paramref name='intIndex'/> and the end of <paramref name='logArray'/>.</para></exception>
		/// <exception cref='System.ArgumentNullException'><paramref name='logArray'/> is <see langword='null'/>. </exception>
		/// <exception cref='System.ArgumentOutOfRangeException'><paramref name='intIndex'/> is less than <paramref name="logArray"/>'s lowbound. </exception>
		public void CopyTo(LogItem[] logArray, int intIndex) 
		{
			List.CopyTo(logArray, intIndex);
		}
        /// <summary>
		/// <para>Returns the index of a <see cref='LogItem'/> in 
		/// the <see cref='LogItemCollection'/> .</para>
		/// </summary>
		/// <param name='logValue'>The <see cref='LogItem'/> to locate.</param>
		/// <returns>
		/// <para>The index of the <see cref='LogItem'/> of <paramref name='logValue'/> in the 
		/// <see cref='LogItemCollection'/>, if found; otherwise, -1.</para>
		/// </returns>
		public int IndexOf(LogItem logValue) 
		{
			return List.IndexOf(logValue);
		}
        /// <summary>
		/// <para>Inserts a <see cref='LogItem'/> into the <see cref='LogItemCollection'/> at the specified index.</para>
		/// </summary>
		/// <param name='intIndex'>The zero-based index where <paramref name='logValue'/> should be inserted.</param>
		/// <param name='logValue'>The <see cref='LogItem'/> to insert.</param>
		/// <exception cref='System.ArgumentOutOfRangeException'><para><paramref name='intIndex'/> is less than zero. </para><para>-or-</para> <para><paramref name='intIndex'/> is greater than <see cref='CollectionBase.Count'/>.</para></exception>
		public void Insert(int intIndex, LogItem logValue) 
		{
			List.Insert(intIndex, logValue);
		}
		
		/// <summary>
		/// Returns an enumerator that can iterate through 
		///    the <see cref='LogItem'/> entries.
		/// </summary>
		public new LogItemEnumerator GetEnumerator() 
		{
			return new LogItemEnumerator(this);
		}
		
		/// <summary>
		/// <para> Removes a specific <see cref='LogItem'/> from the 
		/// <see cref='LogItemCollection'/> .</para>
		/// </summary>
		/// <param name='logValue'>The <see cref='LogItem'/> to remove from the <see cref='LogItemCollection'/> .</param>
		public void Remove(LogItem logValue) 
		{
			List.Remove(logValue);
		}
		#endregion

		#region Enumerator Class

		/// <summary>
		/// Typed enumerator over the collection's items, forwarding to the base list enumerator.
		/// </summary>
		public class LogItemEnumerator : System.Collections.IEnumerator 
		{
			
			private System.Collections.IEnumerator iEnBase;
			private System.Collections.IEnumerable iEnLocal;

			public LogItemEnumerator(LogItemCollection logMappings) 
			{
				iEnLocal = logMappings;
				iEnBase = iEnLocal.GetEnumerator();
			}
            
			public LogItem Current 
			{
				get 
				{
					return(LogItem)(iEnBase.Current);
				}
			}
            
			/// <summary>
			/// Gets the current element in the collection.
			/// </summary>
			/// <value>
			/// The current element in the collection.
			/// </value>
			object System.Collections.IEnumerator.Current
			{
				get 
				{
					return iEnBase.Current;
				}
			}
            
			public bool MoveNext() 
			{
				return iEnBase.MoveNext();
			}

			/// <summary>
			/// Advances the enumerator to the next element of the collection.
			/// </summary>
			/// <returns>
			/// <see langword="true"/> if the enumerator was successfully advanced to the next element; <see langword="false"/> if the enumerator has passed the end of the collection.
			/// </returns>
			/// <exception cref='System.InvalidOperationException'>
			/// The collection was modified after the enumerator was created.
			/// </exception>
			bool System.Collections.IEnumerator.MoveNext()
			{
				return iEnBase.MoveNext();
			}
            
			public void Reset() 
			{
				iEnBase.Reset();
			}
			
			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
			/// </summary>
			void System.Collections.IEnumerator.Reset()
			{
				iEnBase.Reset();
			}
		}
		#endregion
	}
}
