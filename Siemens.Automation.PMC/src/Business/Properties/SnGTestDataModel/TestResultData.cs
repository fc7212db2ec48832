/*
 * Reads and writes one test result record. The byte constructor takes the OID and type from the
 * header and hands the remaining bytes to the result structure chosen by that type. The 3WA
 * constructor instead builds a self-test structure from results decoded by
 * Sentron3WABreakerTestResultStructureFactory. Setting TestType later swaps in a structure of the
 * new kind. GetBinary writes the header and the current structure in the same order the byte
 * constructor reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action;
using Siemens.Automation.PMC.Common;
using Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests;

namespace Siemens.Automation.PMC.Business.Properties.SnGTestDataModel
{
	/// <summary>
	/// One test result on the wire: a 4-byte OID, a 2-byte test type, then a structure that depends
	/// on the type.
	/// </summary>
	public class TestResultData
	{
	    /// <summary>
	    /// The constructors assign this field directly, so reading bytes never runs the TestType
	    /// setter and never replaces the structure they just parsed.
	    /// </summary>
	    private TestTypeType m_TestType;

		public uint OID { get; set; }
		
		public bool Is3WABreakerTripped { get; set; }

		public IProperty IsBssAvaiable { get; set; }

		public TestTypeType TestType
		{
			get { return m_TestType; }
			set 
			{
				m_TestType = value;
				// Setting the type rebuilds ResultStructure from the current one. Self-test types
				// are not handled here and throw.
				switch (m_TestType)
				{
					// Invalid and Reserved drop the previous structure, including its
					// StateAndResult, and report Error or Reserved as their evaluation whatever
					// that word held.
					case TestTypeType.Invalid:
                        ResultStructure = new InvalidTestResultStructure(TestTypeType.Invalid);
                        break;
					// Each converting constructor copies StateAndResult from the current
					// structure, or leaves it zero when there is none. Type-specific values, such
					// as the transformer floats, start at zero.
					case TestTypeType.MeterTest:
                        ResultStructure = new MeterTestResultStructure(ResultStructure);
                        break;
					case TestTypeType.TransformerTest:
                        ResultStructure = new TransformerTestResultStructure(ResultStructure);
                        break;
					case TestTypeType.LTest:
                        ResultStructure = new LTripTestResultStructure(ResultStructure);
						break;
					case TestTypeType.STest:
                        ResultStructure = new STripTestResultStructure(ResultStructure);
						break;
                    case TestTypeType.ITest:
                        ResultStructure = new ITripTestResultStructure(ResultStructure);
                        break;
                    case TestTypeType.NTest:
                        ResultStructure = new NTripTestResultStructure(ResultStructure);
                        break;
                    case TestTypeType.GTest:
                        ResultStructure = new GTripTestResultStructure(ResultStructure);
                        break;
					case TestTypeType.Reserved:
                        ResultStructure = new InvalidTestResultStructure(TestTypeType.Reserved);
                        break;
				    default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		public TestResultStructure ResultStructure { get; set; }

		/// <summary>
		/// The default structure keeps ResultStructure non-null, so GetSize, GetBinary and the
		/// TestType setter work on a fresh object. Such a record evaluates as Error, and GetBinary
		/// yields only the OID and type bytes.
		/// </summary>
		public TestResultData()
		{
            ResultStructure = new InvalidTestResultStructure(TestTypeType.Invalid);
		}

		public TestResultData(byte[] content, int offset = 0)
		{
			// Example with offset 10: the OID comes from bytes 10 to 13 and the type from bytes 14
			// and 15. The result array then holds everything from byte 16 to the end. BitConverter
			// throws if fewer than four bytes remain at offset.
			OID = BitConverter.ToUInt32(content, offset); offset += 4;
			m_TestType = TestTypeTypeExtensions.Parse(content, offset); offset += 2;
			// The result structures receive only the bytes after the header, so their offset
			// starts at zero.
			byte[] result = content.Skip(offset).ToArray();
			offset = 0;

		    switch (m_TestType)
		    {
		        // Invalid and Reserved read nothing from the result array, so any bytes after the
		        // header are ignored.
		        case TestTypeType.Invalid:
                    ResultStructure = new InvalidTestResultStructure(TestTypeType.Invalid);
		            break;
		        case TestTypeType.MeterTest:
                    ResultStructure = new MeterTestResultStructure(result, offset);
		            break;
		        case TestTypeType.TransformerTest:
                    ResultStructure = new TransformerTestResultStructure(result, offset);
		            break;
		        case TestTypeType.LTest:
                    ResultStructure = new LTripTestResultStructure(result, offset);
		            break;
		        case TestTypeType.STest:
                    ResultStructure = new STripTestResultStructure(result, offset);
		            break;
		        case TestTypeType.ITest:
                    ResultStructure = new ITripTestResultStructure(result, offset);
		            break;
		        case TestTypeType.NTest:
                    ResultStructure = new NTripTestResultStructure(result, offset);
		            break;
		        case TestTypeType.GTest:
                    ResultStructure = new GTripTestResultStructure(result, offset);
		            break;
		        case TestTypeType.Reserved:
                    ResultStructure = new InvalidTestResultStructure(TestTypeType.Reserved);
		            break;
            // Unreachable from this constructor, because Parse maps these values to Reserved.
            case TestTypeType.SelfTestWithoutTrip:
                     ResultStructure = new SelfTestWithoutTripResultStructure(result, offset);
                    break;
		        case TestTypeType.SelfTestWithTrip:
                    ResultStructure = new SelfTestWithTripResultStructure(result, offset);
                    break;
                default:
		            throw new ArgumentOutOfRangeException();
		    }
        }

		public TestResultData(byte[] content, TestType testType, bool isBreakerTripped, IProperty bssAvailable)
		{
            // Assumes TestType and TestTypeType share numeric values. Only Invalid and the two
            // self-test types are accepted.
            m_TestType = (TestTypeType)testType;
            Is3WABreakerTripped = isBreakerTripped;
		    IsBssAvaiable = bssAvailable;
            // The factory decodes content before the switch, so it also runs for Invalid, whose
            // structure ignores the decoded results.
            Sentron3WABreakerTestResultStructureFactory factory = new Sentron3WABreakerTestResultStructureFactory(content);
		    var result = factory.BreakerTestResults();
            switch (m_TestType)
            {
                case TestTypeType.Invalid:
                    ResultStructure = new InvalidTestResultStructure(TestTypeType.Invalid);
                    break;
                case TestTypeType.SelfTestWithoutTrip:
                    ResultStructure = new SelfTestWithoutTripResultStructure(content, result);
                    break;
                case TestTypeType.SelfTestWithTrip:
                    // Only the with-trip structure receives the tripped flag, while the
                    // Is3WABreakerTripped property above is set for every type.
                    ResultStructure = new SelfTestWithTripResultStructure(content, result, isBreakerTripped);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

		public ushort GetSize()
		{
			// 4 bytes of OID plus the type size plus the structure size. For example, a meter test
			// gives 4 + 2 + (base + 4).
			return (ushort)(4 + TestTypeTypeExtensions.GetSize() + ResultStructure.GetSize());
		}

		/// <summary>
		/// For Invalid or Reserved types, GetSize returns exactly this value, because their
		/// structures report a size of 0.
		/// </summary>
		public static ushort GetMinimumSize()
		{
			// Header only, with the OID and type and no result structure.
			return (ushort)(4 + TestTypeTypeExtensions.GetSize());
		}

		/// <summary>
		/// The type bytes come from the TestType property, not from ResultStructure.TestType, and a
		/// reader picks the structure to build from these bytes.
		/// </summary>
		public IEnumerable<byte> GetBinary()
		{
			// Byte order must match the TestResultData(byte[]) constructor: OID, type, structure.
			return 
				BitConverter.GetBytes(OID)
				.Concat(BitConverter.GetBytes((ushort)TestType))
				.Concat(ResultStructure.GetBinary());
		}
	}
}
