using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MVShared.Model
{
  /// <summary>
  /// Represents a fixed sized list; FIFO
  /// </summary>
  [System.Serializable()]
  public class FixedSizeLinkedList<T>:ISerializable
  {

    /// <summary>
    /// the maximum size of the list; FIFO - if list max size is reached the oldest saved value gets dumped
    /// </summary>
    volatile private uint _max_size;
		/// <summary>
		/// Newest entry at the head, oldest at the tail.
		/// </summary>
		private LinkedList<T> list;

		/// <summary>
		/// the current number of entries in the list; max = max_size
		/// </summary>
		public int size
		{
			get
			{ 
				return list.Count;
			}
		}

		/// <summary>
		/// the maximum count of entries; FIFO - if list max size is reached the oldest saved value gets dumped
		/// </summary>
		public uint max_size
		{
			get
			{ 
				return _max_size;
			}
		}

		/// <summary>
		/// Lock objects are not serialized; the deserialization constructor assigns a fresh one.
		/// </summary>
		[System.NonSerialized]
		private object _listLock = new object();

    /// <summary>
    /// serializable constructor
    /// </summary>
    protected FixedSizeLinkedList(SerializationInfo info, StreamingContext context)
    {

      if (info == null)
      {
        throw new System.ArgumentNullException("info");
      }
      // The names read here must match the names written in GetObjectData.
      _max_size = (uint)info.GetValue("_max_size", typeof(uint));
			list = (LinkedList<T>)info.GetValue("list", typeof(LinkedList<T>));
			_listLock = new object();
    }

    /// <summary>
    /// serializable GetObjectData
    /// </summary>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {

      if (info == null)
      {
        throw new System.ArgumentNullException("info");
      }
      info.AddValue("_max_size", _max_size);
      info.AddValue("list", list);
      
    }

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="maxSize">the maximum count of entries</param>
    public FixedSizeLinkedList(uint maxSize)
    {
      _max_size = maxSize;
			lock (_listLock)
			{
				list = new LinkedList<T>();
			}
    }

    /// <summary>
    /// Adds an element to the fixed sized list; FIFO - if list max size is reached the oldest saved value gets dumped
    /// </summary>
    /// <param name="elem">the element to add</param>
    public void Add(T elem)
    {
			// Adding and trimming happen under one lock, so no reader ever sees more than max_size
			// entries.
			lock (_listLock)
			{
				list.AddFirst(elem);

				// With max_size 0 every new element is removed again at once, so the list stays
				// empty. With max_size 2 and the entries b,a, adding c gives c,b,a and then drops
				// a.
				if (list.Count > _max_size)
				{
					list.RemoveLast();
				}
			}
    }
    
    /// <summary>
    /// Makes a copy of the list
    /// </summary>
   public LinkedList<T> Clone()
   {
		 LinkedList<T> ret ;
		 lock (_listLock)
		 {
			 // Copies the list under the lock, newest first, so callers can enumerate the copy
			 // without holding the lock.
			 ret = new LinkedList<T>(list);
		 }
     return ret;
   }
  }
}
