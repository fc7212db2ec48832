/*
 * Holds breaker parameters both as a bindable list and as a dictionary keyed by data point id, so
 * each entry can be found by id and no id appears twice. Entries are read either from a byte
 * buffer, one item after another, or from a device's parameter set. Size, binary form, equality
 * and hash all work over the dictionary values, so list order plays no part in them. The IM0
 * lookup falls back to a zero-filled entry when no parameter has that id.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.MCCB;

namespace Siemens.Automation.PMC.Business.Properties.SnGTestDataModel
{
	// List with key
	public class TestBreakerParameters : BindingList<TestBreakerParameter>
	{
		/// <summary>
		/// Filled only by Add; a duplicate DataPointId throws from the dictionary before the list
		/// is touched.
		/// </summary>
		private readonly Dictionary<ushort, TestBreakerParameter> m_BreakerParameters;

		private readonly ushort m_Im0DataSourceId = (ushort)((CompoundProperty)MCCBDevice.ParameterSet.DictionaryProperties["IDENT_BREAKER_IM0_DATA_ORIG"]).SourceID;

		public TestBreakerParameters()
		{
			m_BreakerParameters = new Dictionary<ushort, TestBreakerParameter>();
		}

		public TestBreakerParameters(int length, byte[] content, int offset = 0)
			: this()
		{
			var itemOffset = offset;
			// A do-while, so one item is always read even when offset is already at or past
			// length; length is an end position in content, compared against the running offset.
			do
			{
				TestBreakerParameter p = new TestBreakerParameter(content, itemOffset);
				itemOffset += p.GetSize();
				Add(p);
			} while (itemOffset < length);
		}

		public TestBreakerParameters(Device device)
			: this()
		{
			var i = 0;
			foreach (IParameterSetItem p in device.ParameterSetProperties.GetAll())
			{
				Add(new TestBreakerParameter(p, i));
				i++;
			}
		}

		public void Add(TestBreakerParameter testBreakerParameter)
		{
			m_BreakerParameters.Add(testBreakerParameter.DataPointId, testBreakerParameter);
			base.Add(testBreakerParameter);
		}

		public int GetSize()
		{
			int size = 0;
			foreach (TestBreakerParameter p in m_BreakerParameters.Values)
			{
				size += p.GetSize();
			}
			return size;
		}

		public IEnumerable<byte> GetBinary()
		{
			IEnumerable<byte> interEnum = new byte[0];
			foreach (TestBreakerParameter p in m_BreakerParameters.Values)
			{
				interEnum = interEnum.Concat(p.GetBinary());
			}
			return interEnum;
		}

		public TestBreakerParameter GetIm0DataPoint()
		{
			TestBreakerParameter data;
			if (m_BreakerParameters.TryGetValue(m_Im0DataSourceId, out data))
			{
				return data;
			}

			// at least send empty parameter instead of no parameter.
			var length = (ushort)((((CompoundProperty)MCCBDevice.ParameterSet.DictionaryProperties["IDENT_BREAKER_IM0_DATA_ORIG"]).RegisterCount) * 2);
			// The placeholder's size comes from the property's register count at two bytes per
			// register, and its data is all zeros.
			return new TestBreakerParameter() { DataPointId = m_Im0DataSourceId, Length2 = length, Data = new byte[length] };
		}

		internal TestBreakerParameter GetDataPoint(ushort sourceId)
		{
			if (!m_BreakerParameters.ContainsKey(sourceId))
			{
				return null;
			}

			return m_BreakerParameters[sourceId];
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			else if (this == obj)
			{
				return true;
			}
			else if (GetType() != obj.GetType())
			{
				return false;
			}

			return Equals(obj as TestBreakerParameters);
		}

		public bool Equals(TestBreakerParameters other)
		{
			// Equal means the same ids with equal entries, in any order; the count check makes the
			// one-way lookup enough.
			if (m_BreakerParameters.Count != other.m_BreakerParameters.Count)
				return false;

			foreach (TestBreakerParameter thisDataPoint in m_BreakerParameters.Values)
			{
				TestBreakerParameter otherDataPoint = other.GetDataPoint(thisDataPoint.DataPointId);
				if (otherDataPoint == null)
					return false;
				if (!otherDataPoint.Equals(thisDataPoint))
					return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			int dataHash = 0;
			foreach (TestBreakerParameter item in m_BreakerParameters.Values)
			{
				dataHash += item.GetHashCode();
			}
			// Summing the item hashes keeps the hash independent of order, matching Equals.
			return m_BreakerParameters.Count.GetHashCode() + dataHash;
		}
	}
}
