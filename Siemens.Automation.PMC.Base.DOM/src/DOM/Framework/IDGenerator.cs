using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    /// <summary>
    /// This class is used to generate Ids and assign them to the objects.
    /// </summary>
	[Serializable]
	public class IDGenerator
	{
		#region Data Members
		/// <summary>
		/// Starting point for sequential IDs; it starts at 0, so the first upward ID is 1 unless
		/// SetLastAllocatedID is called.
		/// </summary>
		private int lastAllocatedID;
		/// <summary>
		/// IDs returned with AddFreeId are reused before new ones are counted out, in first-in,
		/// first-out order.
		/// </summary>
		private List<int> freeIds = new List<int>();
		#region special numbers and min, max
		private IDGeneratorDirection direction;
        /// <summary>
        /// Shared across all instances and never set, so Empty is always 0.
        /// </summary>
        private static int empty = 0;
        private int maxValue = int.MaxValue;
        private int minValue = int.MinValue;
		#endregion
        private static object syncObject = new object();
        private static Random rdm = new Random();
		#endregion

		#region Constructor
        public IDGenerator()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Get or set the generator direction
		/// </summary>
		public IDGeneratorDirection Direction
		{
			get
			{
				return direction;
			}
			set
			{
				direction = value;
			}
		}
		/// <summary>
		/// Get the empty value that can be used as an invalid id
		/// </summary>
		public static int Empty
		{
			get
			{
				return empty;
			}
		}
        /// <summary>
        /// returns a random of a new integer
        /// </summary>
        public static int NextId
        {
            get
            {
                // Random is not thread-safe, so the shared instance is locked; the result is in
                // the range 0 to int.MaxValue - 1.
                lock(syncObject)
                {
                    return rdm.Next(int.MaxValue);
                }
            }
        }
		#endregion

		#region Methods
		/// <summary>
		/// Add a free number to the generator
		/// </summary>
		/// <param name="id">The id</param>
		public void AddFreeId(int id)
		{
			// Duplicates are not checked, so adding the same ID twice hands it out twice.
			freeIds.Add(id);
		}
		/// <summary>
		/// Get the next id
		/// </summary>
		/// <returns>The id</returns>
		public int GetNextId()
		{
			// Freed IDs are checked against the current min and max bounds here as well.
			int nextId = empty;
			if(freeIds.Count > 0)
			{
				nextId = freeIds[0];
				freeIds.RemoveAt(0);
			}
			else
			{
				if (direction == IDGeneratorDirection.Increment)
				{
					// Up from 2 gives 3, then 4; downward counting gives 1, then 0.
					lastAllocatedID++;
					nextId=lastAllocatedID;
				}
				else
				{
					lastAllocatedID--;
                    nextId = lastAllocatedID;
				}
			}

            // Throws after lastAllocatedID has already moved, so a failed call still uses up that
            // value.
            if (nextId > maxValue || nextId < minValue)
            {
                throw new Exception("New id value is invalid");
            }
            return nextId;
		}
		/// <summary>
		/// Set the max value
		/// </summary>
		public void SetMaxValue(int newMaxValue)
		{
			maxValue = newMaxValue;
		}
		/// <summary>
		/// Set the min value
		/// </summary>
		public void SetMinValue(int newMinValue)
		{
			minValue = newMinValue;
		}
		/// <summary>
		/// Set the last allocated ID
		/// </summary>
        public void SetLastAllocatedID(int newLastAllocatedID)
		{
			lastAllocatedID = newLastAllocatedID;
		}
		#endregion
    }
}
