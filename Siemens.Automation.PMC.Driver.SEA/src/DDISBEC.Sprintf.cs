/*
 * Formats one register's raw contents as display text, overriding DDI.Sprintf for the register
 * types this class knows and passing every other type to the base version. The register's type
 * code, R.Info.Type, picks a branch. Each branch reads single bytes from R.Value and wider values
 * through ushortValue and uintValue, then builds the text. The branches come in a few kinds:
 * fixed-point numbers with implied decimals, byte codes mapped to fixed labels, bit masks turned
 * into alarm lists, and event entries that combine a code, readings and times. Trip-log fields are
 * not built here; they are taken ready-made from the GetTrip0LabelsAndValues to
 * GetTrip4LabelsAndValues helpers.
 */
using System;

namespace Siemens.Automation.PMC.Driver.SEA
{
	[Serializable]
	public partial class DDISBEC: DDI
	{
		/// <summary>
		/// string representation of value in R
		/// </summary>
		/// <param name="R">Register object</param>
		/// <param name="Buf">returned string</param>
		public override void Sprintf(Register R, out string Buf)
		{
			// Starting from an empty string keeps the out parameter assigned on every path, as C#
			// requires. An inner switch with no matching case returns this empty string instead of
			// failing. For example, DDI_EMB_SCALEINT with R.Value[4] equal to 3 matches none of
			// the scale cases and returns an empty string.
			Buf = "";
			
			// The whole method is one dispatch on R.Info.Type. In C#, all sections of a switch
			// share a single declaration space. Locals declared in one case, such as l, i, j and
			// the many trip-log strings, are in scope across the whole switch, so a new case
			// cannot declare those names again and must pick unique ones.
			switch (R.Info.Type)
			{
				// Two implied decimal places. The value is split into quotient and remainder by
				// 100, and the remainder is padded to two digits. A value of 1234 prints as 12.34,
				// and 7 prints as 0.07 because D2 turns the remainder 7 into 07.
				case (ushort)DDIDefines.DDI_X1:
					Buf = string.Format("{0}.{1:D2}", R.ushortValue() / (ushort)100, R.ushortValue() % (ushort)100);
					break;

				// Byte 0 holds the figure and byte 1 picks the wording. A byte 0 of exactly 100
				// prints bare, whatever byte 1 holds. Otherwise a zero byte 1 gives Lead and any
				// other byte 1 gives Lag, so bytes {95, 0} print Lead 95 and bytes {95, 3} print
				// Lag 95.
				case (ushort)DDIDefines.DDI_NOMINAL_OVERLOAD:
					if (R.Value[0] == 100) Buf = "100";
					else if (R.Value[1] == 0) Buf = string.Format("Lead {0}", R.Value[0]);
					else Buf = string.Format("Lag {0}", R.Value[0]);
					break;

				// One implied decimal place, split by 10. A value of 605 prints as 60.5, and 9
				// prints as 0.9.
				case (ushort)DDIDefines.DDI_X1NZ:
					Buf = string.Format("{0}.{1:D1}", R.ushortValue() / (ushort)10, R.ushortValue() % (ushort)10);
					break;

				// Byte 5 acts as a sign flag and byte 4 as a scale selector, while the magnitude
				// comes from uintValue. A nonzero byte 5 prints the value plain, and a zero byte 5
				// puts a minus sign in front. Scale 0 gives three implied decimals, scale 1 gives
				// the value as is, and scale 2 gives the value times 1000. Any other scale leaves
				// Buf empty.
				case (ushort)DDIDefines.DDI_EMB_SCALEINT:
					if (R.Value[5] != 0)
						switch (R.Value[4])
						{
							// Scale 0 pads the remainder to three digits. A magnitude of 12345
							// prints as 12.345, and 45 prints as 0.045.
							case 0: Buf = string.Format("{0}.{1:D3}", R.uintValue() / (uint)1000, R.uintValue() % (uint)1000); break;
							case 1: Buf = string.Format("{0}", R.uintValue()); break;
							// Multiplying by 1000L widens the product to long, so large magnitudes
							// do not wrap around. A magnitude of 5000000 becomes 5000000000, which
							// is beyond the uint range.
							case 2: Buf = string.Format("{0}", R.uintValue() * 1000L); break;
						}
					else
						switch (R.Value[4])
						{
							// These are the same three scales with a literal minus sign in front.
							// With byte 5 at zero and scale 0, a magnitude of 1500 prints as
							// -1.500.
							case 0: Buf = string.Format("-{0}.{1:D3}", R.uintValue() / (uint)1000, R.uintValue() % (uint)1000); break;
							case 1: Buf = string.Format("-{0}", R.uintValue()); break;
							case 2: Buf = string.Format("-{0}", R.uintValue() * 1000L); break;
						}
					break;

				// Uses the same scale selector in byte 4 as DDI_EMB_SCALEINT but has no sign byte,
				// so none of these format strings adds a minus. An unknown scale again leaves Buf
				// empty.
				case (ushort)DDIDefines.DDI_EMB_SCALECNT:
					switch (R.Value[4])
					{
						case 0: Buf = string.Format("{0}.{1:D3}", R.uintValue() / (uint)1000, R.uintValue() % (uint)1000); break;
						case 1: Buf = string.Format("{0}", R.uintValue()); break;
						case 2: Buf = string.Format("{0}", R.uintValue() * 1000L); break;
					}
					break;

				// The six bytes are printed in storage order, 0 to 5, as three slash-separated
				// fields and then three colon-separated fields, each padded to two digits. When
				// all six bytes are 0xFF the result is an empty string, so a cleared entry shows
				// blank instead of 255/255/255 255:255:255.
				case (ushort)DDIDefines.DDI_DATETIME:
					if ((R.Value[0] == 0xFF) && (R.Value[1] == 0xFF) && (R.Value[2] == 0xFF) && (R.Value[3] == 0xFF) && (R.Value[4] == 0xFF) && (R.Value[5] == 0xFF))
						Buf = "";
					else Buf = string.Format("{0:D2}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", R.Value[0], R.Value[1], R.Value[2], R.Value[3], R.Value[4], R.Value[5]);
					break;

				// Keeps the DDI_DATETIME rule that all six bytes at 0xFF give a blank result. The
				// slash part is reordered, though: bytes 1, 2 and 0 are printed in that order, and
				// bytes 3 to 5 follow as the colon part. Bytes {24, 3, 15, 10, 30, 0} print as
				// 03/15/24 10:30:00.
				case (ushort)DDIDefines.SEA_TIME_STAMP:
					if ((R.Value[0] == 0xFF) && (R.Value[1] == 0xFF) && (R.Value[2] == 0xFF) && (R.Value[3] == 0xFF) && (R.Value[4] == 0xFF) && (R.Value[5] == 0xFF))
						Buf = "";
					else Buf = string.Format("{0:D2}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", R.Value[1], R.Value[2], R.Value[0], R.Value[3], R.Value[4], R.Value[5]);
					break;

				// Formats a logged event entry. Byte 0 is the event code, bytes 4 to 6 are the
				// start time and bytes 10 to 12 are the stop time. Up to five readings are taken
				// through ushortValue at offsets 13, 15, 17, 19 and 21.
				case (ushort)DDIDefines.SEA_STR_ISBT_ENTRY:
					// The suffix is built before the inner switch so that every event branch can
					// pass it as its last format argument.
					string l;
					// A stop time of all zeros is treated as no stop recorded, and the suffix then
					// reads " and still in progress". Otherwise stop bytes 1, 5 and 9 give " stop
					// 01:05:09". Both forms begin with a space because the format strings place
					// the suffix directly after the start time.
					if ((R.Value[10] != 0) || (R.Value[11] != 0) || (R.Value[12] != 0))
						l = string.Format(" stop {0:D2}:{1:D2}:{2:D2}", R.Value[10], R.Value[11], R.Value[12]);
					else l = " and still in progress";

					// Event codes 0 to 17 choose the label and how many readings are shown. Code
					// 0xFF marks an empty slot, and any other code falls to the raw dump in
					// default.
					switch (R.Value[0])
					{
						case 0:
							// Current events list five readings labeled A, B, C, N and G, taken
							// from offsets 13 to 21. With start bytes 13, 2 and 0 and no stop
							// time, the text ends with "start 13:02:00 and still in progress".
							Buf = string.Format("Over neutral current A {0} B {1} C {2} N {3} G {4} start {5:D2}:{6:D2}:{7:D2}{8}",
										R.ushortValue(13),
										R.ushortValue(15),
										R.ushortValue(17),
										R.ushortValue(19),
										R.ushortValue(21),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						// Same five-reading layout as code 0; only the label differs.
						case 1:
							Buf = string.Format("Current unbalance A {0} B {1} C {2} N {3} G {4} start {5:D2}:{6:D2}:{7:D2}{8}",
										R.ushortValue(13),
										R.ushortValue(15),
										R.ushortValue(17),
										R.ushortValue(19),
										R.ushortValue(21),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						// Voltage events use four readings, labeled AB, BC, CA and Avg, taken from
						// offsets 13 to 19. Offset 21 is not read in this layout.
						case 2:
							Buf = string.Format("Under voltage AB {0} BC {1} CA {2} Avg {3} start {4:D2}:{5:D2}:{6:D2}{7}",
										R.ushortValue(13),
										R.ushortValue(15),
										R.ushortValue(17),
										R.ushortValue(19),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						// Same four-voltage layout as code 2.
						case 3:
							Buf = string.Format("Voltage unbalance AB {0} BC {1} CA {2} Avg {3} start {4:D2}:{5:D2}:{6:D2}{7}",
										R.ushortValue(13),
										R.ushortValue(15),
										R.ushortValue(17),
										R.ushortValue(19),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						// Same four-voltage layout as codes 2 and 3.
						case 4:
							Buf = string.Format("Over voltage AB {0} BC {1} CA {2} Avg {3} start {4:D2}:{5:D2}:{6:D2}{7}",
										R.ushortValue(13),
										R.ushortValue(15),
										R.ushortValue(17),
										R.ushortValue(19),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						// Power events show three readings, kW, kVAR and kVA, taken from offsets
						// 13, 15 and 17.
						case 5:
							Buf = string.Format("Over reverse kW (kW {0} kVAR {1} kVA {2}) start {3:D2}:{4:D2}:{5:D2}{6}",
										R.ushortValue(13),
										R.ushortValue(15),
										R.ushortValue(17),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						// The frequency at offset 13 carries one implied decimal and is split by
						// 10, so 605 prints as 60.5. The three voltages that follow come from
						// offsets 15, 17 and 19.
						case 6:
							Buf = string.Format("Over frequency {0}.{1:D1} (Volts AB {2} BC {3} CA {4}) start {5:D2}:{6:D2}:{7:D2}{8}",
										R.ushortValue(13) / 10,
										R.ushortValue(13) % 10,
										R.ushortValue(15),
										R.ushortValue(17),
										R.ushortValue(19),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						// Same layout and decimal split as code 6; only the label differs.
						case 7:
							Buf = string.Format("Under frequency {0}.{1:D1} (Volts AB {2} BC {3} CA {4}) start {5:D2}:{6:D2}:{7:D2}{8}",
										R.ushortValue(13) / 10,
										R.ushortValue(13) % 10,
										R.ushortValue(15),
										R.ushortValue(17),
										R.ushortValue(19),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						// Codes 8 and 9 reuse the five-current layout of code 0, taken from
						// offsets 13 to 21.
						case 8:
							Buf = string.Format("Over current A {0} B {1} C {2} N {3} G {4} start {5:D2}:{6:D2}:{7:D2}{8}",
										R.ushortValue(13),
										R.ushortValue(15),
										R.ushortValue(17),
										R.ushortValue(19),
										R.ushortValue(21),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						case 9:
							Buf = string.Format("Over ground current A {0} B {1} C {2} N {3} G {4} start {5:D2}:{6:D2}:{7:D2}{8}",
										R.ushortValue(13),
										R.ushortValue(15),
										R.ushortValue(17),
										R.ushortValue(19),
										R.ushortValue(21),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						// The demand value from offset 13 comes first. It is followed by per-phase
						// A, B and C readings from offsets 15, 17 and 19.
						case 10:
							Buf = string.Format("Over amp demand {0} A {1} B {2} C {3} start {4:D2}:{5:D2}:{6:D2}{7}",
										R.ushortValue(13),
										R.ushortValue(15),
										R.ushortValue(17),
										R.ushortValue(19),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						// Codes 11, 13 and 14 share the three-reading kW, kVAR and kVA layout of
						// code 5.
						case 11:
							Buf = string.Format("Over kW (kW {0} kVAR {1} kVA {2}) start {3:D2}:{4:D2}:{5:D2}{6}",
										R.ushortValue(13),
										R.ushortValue(15),
										R.ushortValue(17),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						// This layout has only two readings: the demand at offset 13 and kW at
						// offset 15.
						case 12:
							Buf = string.Format("Over kW demand {0} (kW {1}) start {2:D2}:{3:D2}:{4:D2}{5}",
										R.ushortValue(13),
										R.ushortValue(15),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						case 13:
							Buf = string.Format("Over kVA (kW {0} kVAR {1} kVA {2}) start {3:D2}:{4:D2}:{5:D2}{6}",
										R.ushortValue(13),
										R.ushortValue(15),
										R.ushortValue(17),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						case 14:
							Buf = string.Format("Over kVAR (kW {0} kVAR {1} kVA {2}) start {3:D2}:{4:D2}:{5:D2}{6}",
										R.ushortValue(13),
										R.ushortValue(15),
										R.ushortValue(17),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						// Power-factor events show three phases and a total, taken from offsets 13
						// to 19. They print as plain integers, with no decimal split applied.
						case 15:
							Buf = string.Format("Over leading PF A {0} B {1} C {2} Total {3} start {4:D2}:{5:D2}:{6:D2}{7}",
										R.ushortValue(13),
										R.ushortValue(15),
										R.ushortValue(17),
										R.ushortValue(19),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						// Same layout as code 15.
						case 16:
							Buf = string.Format("Over lagging PF A {0} B {1} C {2} Total {3} start {4:D2}:{5:D2}:{6:D2}{7}",
										R.ushortValue(13),
										R.ushortValue(15),
										R.ushortValue(17),
										R.ushortValue(19),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						// THD readings for A, B, C and N come from offsets 13 to 19, again printed
						// without any decimal split.
						case 17:
							Buf = string.Format("Over THD A {0} B {1} C {2} N {3} start {4:D2}:{5:D2}:{6:D2}{7}",
										R.ushortValue(13),
										R.ushortValue(15),
										R.ushortValue(17),
										R.ushortValue(19),
										R.Value[4],
										R.Value[5],
										R.Value[6],
										l);
							break;

						// 0xFF marks an empty log slot, so no code, times or readings are printed.
						case 0xFF:
							Buf = string.Format("Log empty.");
							break;
							
						// Unknown codes print the code number and all five raw words from offsets
						// 13 to 21, followed by the start time and the stop suffix. This keeps
						// every value of an unrecognised entry visible.
						default:
							Buf = string.Format("Unknown ID code {0} Reg1 {1} Reg2 {2} Reg3 {3} Reg4 {4} Reg5 {5} start {6:D2}:{7:D2}:{8:D2}{9}",
								R.Value[0],
								R.ushortValue(13),
								R.ushortValue(15),
								R.ushortValue(17),
								R.ushortValue(19),
								R.ushortValue(21),
								R.Value[4],
								R.Value[5],
								R.Value[6],
								l);
							break;
					}
					break;

 				// Gives only the label for the same event codes as SEA_STR_ISBT_ENTRY. Byte 0
 				// selects one of eighteen names for codes 0 to 17, code 0xFF gives Log empty, and
 				// any other code is echoed back as a number.
 				case (ushort)DDIDefines.SEA_STR_ZONE:
					switch (R.Value[0])
					{
						case 0: Buf = string.Format("Over neutral current"); break;
						case 1: Buf = string.Format("Current unbalance"); break;
						case 2: Buf = string.Format("Under voltage"); break;
						case 3: Buf = string.Format("Voltage unbalance"); break;
						case 4: Buf = string.Format("Over voltage"); break;
						case 5: Buf = string.Format("Over reverse kW"); break;
						case 6: Buf = string.Format("Over frequency"); break;
						case 7: Buf = string.Format("Under frequency"); break;
						case 8: Buf = string.Format("Over current"); break;
						case 9: Buf = string.Format("Over ground current"); break;
						case 10: Buf = string.Format("Over amp demand"); break;
						case 11: Buf = string.Format("Over kW"); break;
						case 12: Buf = string.Format("Over kW demand"); break;
						case 13: Buf = string.Format("Over kVA"); break;
						case 14: Buf = string.Format("Over kVAR"); break;
						case 15: Buf = string.Format("Over leading PF"); break;
						case 16: Buf = string.Format("Over lagging PF"); break;
						case 17: Buf = string.Format("Over THD"); break;
						case 0xFF: Buf = string.Format("Log empty."); break;
						default:
							Buf = string.Format("Unknown ID code {0}", R.Value[0]);
							break;
					}
					break;

				// Byte 0 is the cause code, bytes 4 to 6 a time, and the readings sit at offsets
				// 7, 9, 11, 13 and 15. Unlike SEA_STR_ISBT_ENTRY there is no stop time and no
				// "start" word, and the codes are numbered differently: here 6 is Under voltage,
				// while there 2 is.
				case (ushort)DDIDefines.SEA_STR_TIME:
					switch (R.Value[0])
					{
						// Current causes show five readings, labeled A, B, C, N and G, from
						// offsets 7 to 15. Time bytes 8, 0 and 45 print as 08:00:45.
						case 0:
							Buf = string.Format("Int time A {0} B {1} C {2} N {3} G {4} {5:D2}:{6:D2}:{7:D2}",
										R.ushortValue(7),
										R.ushortValue(9),
										R.ushortValue(11),
										R.ushortValue(13),
										R.ushortValue(15),
										R.Value[4],
										R.Value[5],
										R.Value[6]);
							break;

						// Same five-reading layout as code 0; codes 2 to 5 also share it.
						case 1:
							Buf = string.Format("Short time A {0} B {1} C {2} N {3} G {4} {5:D2}:{6:D2}:{7:D2}",
										R.ushortValue(7),
										R.ushortValue(9),
										R.ushortValue(11),
										R.ushortValue(13),
										R.ushortValue(15),
										R.Value[4],
										R.Value[5],
										R.Value[6]);
							break;

						case 2:
							Buf = string.Format("Instantaneous A {0} B {1} C {2} N {3} G {4} {5:D2}:{6:D2}:{7:D2}",
										R.ushortValue(7),
										R.ushortValue(9),
										R.ushortValue(11),
										R.ushortValue(13),
										R.ushortValue(15),
										R.Value[4],
										R.Value[5],
										R.Value[6]);
							break;

						case 3:
							Buf = string.Format("Ground fault A {0} B {1} C {2} N {3} G {4} {5:D2}:{6:D2}:{7:D2}",
										R.ushortValue(7),
										R.ushortValue(9),
										R.ushortValue(11),
										R.ushortValue(13),
										R.ushortValue(15),
										R.Value[4],
										R.Value[5],
										R.Value[6]);
							break;

						case 4:
							Buf = string.Format("Neutral overcurrent A {0} B {1} C {2} N {3} G {4} {5:D2}:{6:D2}:{7:D2}",
										R.ushortValue(7),
										R.ushortValue(9),
										R.ushortValue(11),
										R.ushortValue(13),
										R.ushortValue(15),
										R.Value[4],
										R.Value[5],
										R.Value[6]);
							break;

						case 5:
							Buf = string.Format("Current unbalance A {0} B {1} C {2} N {3} G {4} {5:D2}:{6:D2}:{7:D2}",
										R.ushortValue(7),
										R.ushortValue(9),
										R.ushortValue(11),
										R.ushortValue(13),
										R.ushortValue(15),
										R.Value[4],
										R.Value[5],
										R.Value[6]);
							break;

						// Voltage causes read four values, labeled AB, BC, CA and Avg, from
						// offsets 7 to 13.
						case 6:
							Buf = string.Format("Under voltage AB {0} BC {1} CA {2} Avg {3} {4:D2}:{5:D2}:{6:D2}",
										R.ushortValue(7),
										R.ushortValue(9),
										R.ushortValue(11),
										R.ushortValue(13),
										R.Value[4],
										R.Value[5],
										R.Value[6]);
							break;

						case 7:
							Buf = string.Format("Voltage unbalance AB {0} BC {1} CA {2} Avg {3} {4:D2}:{5:D2}:{6:D2}",
										R.ushortValue(7),
										R.ushortValue(9),
										R.ushortValue(11),
										R.ushortValue(13),
										R.Value[4],
										R.Value[5],
										R.Value[6]);
							break;

						case 8:
							Buf = string.Format("Over voltage AB {0} BC {1} CA {2} Avg {3} {4:D2}:{5:D2}:{6:D2}",
										R.ushortValue(7),
										R.ushortValue(9),
										R.ushortValue(11),
										R.ushortValue(13),
										R.Value[4],
										R.Value[5],
										R.Value[6]);
							break;

						// Power causes show three readings, kW, kVAR and kVA, from offsets 7, 9
						// and 11.
						case 9:
							Buf = string.Format("Over reverse kW (kW {0} kVAR {1} kVA {2}) {3:D2}:{4:D2}:{5:D2}",
										R.ushortValue(7),
										R.ushortValue(9),
										R.ushortValue(11),
										R.Value[4],
										R.Value[5],
										R.Value[6]);
							break;

						// The frequency at offset 7 has one implied decimal, so 598 prints as
						// 59.8. The voltages follow from offsets 9, 11 and 13.
						case 10:
							Buf = string.Format("Over frequency {0}.{1:D1} (Volts AB {2} BC {3} CA {4}) {5:D2}:{6:D2}:{7:D2}",
										R.ushortValue(7) / (ushort)10,
										R.ushortValue(7) % (ushort)10,
										R.ushortValue(9),
										R.ushortValue(11),
										R.ushortValue(13),
										R.Value[4],
										R.Value[5],
										R.Value[6]);
							break;

						// Same layout and decimal split as code 10.
						case 11:
							Buf = string.Format("Under frequency {0}.{1:D1} (Volts AB {2} BC {3} CA {4}) {5:D2}:{6:D2}:{7:D2}",
										R.ushortValue(7) / (ushort)10,
										R.ushortValue(7) % (ushort)10,
										R.ushortValue(9),
										R.ushortValue(11),
										R.ushortValue(13),
										R.Value[4],
										R.Value[5],
										R.Value[6]);
							break;
						
						// Code 12 reuses the five-reading layout of code 0.
						case 12:
							Buf = string.Format("Remote comm A {0} B {1} C {2} N {3} G {4} {5:D2}:{6:D2}:{7:D2}",
										R.ushortValue(7),
										R.ushortValue(9),
										R.ushortValue(11),
										R.ushortValue(13),
										R.ushortValue(15),
										R.Value[4],
										R.Value[5],
										R.Value[6]);
							break;

						case 0xFF: Buf = string.Format("Log empty."); break;

						default:
							// An unknown code prints all five raw words. The last word is
							// followed by a space and then the time.
							Buf = string.Format("Unknown ID code {0} Reg1 {1} Reg2 {2} Reg3 {3} Reg4 {4} Reg5 {5} {6:D2}:{7:D2}:{8:D2}",
										R.Value[0],
										R.ushortValue(7),
										R.ushortValue(9),
										R.ushortValue(11),
										R.ushortValue(13),
										R.ushortValue(15),
										R.Value[4],
										R.Value[5],
										R.Value[6]);
							break;
					}
					break;

				// Gives only the label for SEA_STR_TIME codes 0 to 12. The one difference is code
				// 0, which reads Long time here, while SEA_STR_TIME prints Int time.
				case (ushort)DDIDefines.SEA_STR_OPERATION:
					switch (R.Value[0])
					{
						case 0: Buf = string.Format("Long time"); break;
						case 1: Buf = string.Format("Short time"); break;
						case 2: Buf = string.Format("Instantaneous"); break;
						case 3: Buf = string.Format("Ground fault"); break;
						case 4: Buf = string.Format("Neutral overcurrent"); break;
						case 5: Buf = string.Format("Current unbalance"); break;
						case 6: Buf = string.Format("Under voltage"); break;
						case 7: Buf = string.Format("Voltage unbalance"); break;
						case 8: Buf = string.Format("Over voltage"); break;
						case 9: Buf = string.Format("Over reverse kW"); break;
						case 10: Buf = string.Format("Over frequency"); break;
						case 11: Buf = string.Format("Under frequency"); break;
						case 12: Buf = string.Format("Remote comm"); break;
						case 0xFF: Buf = string.Format("Log empty."); break;
						default:
							Buf = string.Format("Unknown ID code {0}", R.Value[0]);
							break;
					}
					break;

 				// A byte 0 of zero is Open. Any other value, not only 1, is Closed.
 				case (ushort)DDIDefines.SEA_STR_CONTSTS:
					if (R.Value[0] == 0) Buf = string.Format("Open");
					else Buf = string.Format("Closed");
					break;

 				// Counts how many of the ten low bits, 0x1 to 0x200, are set, and then chooses a
 				// wording from that count. Bits above 0x200 are neither counted nor named, so a
 				// value of 0x400 on its own reads Inactive.
 				case (ushort)DDIDefines.SEA_STR_ALARMSTS:
					// This counter belongs to this case only. Because the switch shares one scope,
					// no later section can declare another i.
					int i = 0;
					// Each test adds one for a set bit. The ten masks are the powers of two from
					// 0x1 to 0x200, so i ends between 0 and 10.
					if ((R.ushortValue() & (ushort)0x1) != 0) i++;
					if ((R.ushortValue() & (ushort)0x2) != 0) i++;
					if ((R.ushortValue() & (ushort)0x4) != 0) i++;
					if ((R.ushortValue() & (ushort)0x8) != 0) i++;
					if ((R.ushortValue() & (ushort)0x10) != 0) i++;
					if ((R.ushortValue() & (ushort)0x20) != 0) i++;
					if ((R.ushortValue() & (ushort)0x40) != 0) i++;
					if ((R.ushortValue() & (ushort)0x80) != 0) i++;
					if ((R.ushortValue() & (ushort)0x100) != 0) i++;
					if ((R.ushortValue() & (ushort)0x200) != 0) i++;
					// The count chooses the form: no bits give Inactive, exactly one bit gives a
					// full sentence, and two or more give a compact list.
					switch (i)
					{
						case 0:
							Buf = string.Format("Inactive");
							break;
						// With exactly one of the ten bits set, only one of these tests can match,
						// so the order of the ifs does not change the result. A value of 0x8 alone
						// gives Over kW alarm active.
						case 1:
							if ((R.ushortValue() & (ushort)0x1) != 0) Buf = string.Format("Over Current alarm active");
							if ((R.ushortValue() & (ushort)0x2) != 0) Buf = string.Format("Ground Over Current alarm active");
							if ((R.ushortValue() & (ushort)0x4) != 0) Buf = string.Format("Over Amp Demand alarm active");
							if ((R.ushortValue() & (ushort)0x8) != 0) Buf = string.Format("Over kW alarm active");
							if ((R.ushortValue() & (ushort)0x10) != 0) Buf = string.Format("Over kW Demand alarm active");
							if ((R.ushortValue() & (ushort)0x20) != 0) Buf = string.Format("Over kvar alarm active");
							if ((R.ushortValue() & (ushort)0x40) != 0) Buf = string.Format("Over kVA alarm active");
							if ((R.ushortValue() & (ushort)0x80) != 0) Buf = string.Format("Over PF Leading alarm active");
							if ((R.ushortValue() & (ushort)0x100) != 0) Buf = string.Format("Under PF Lagging alarm active");
							if ((R.ushortValue() & (ushort)0x200) != 0) Buf = string.Format("Harmonic Dist. alarm active");
							break;
						// Short names are appended in bit order. Every name except the one for bit
						// 0x1 starts with a space, and a single "alarms active" closes the list. A
						// value of 0x9 gives "Over Cur. Over kW alarms active". A value of 0xA
						// gives " Gnd Over Cur Over kW alarms active", with a leading space
						// because bit 0x1 is clear.
						default:
							Buf = "";
							if ((R.ushortValue() & (ushort)0x1) != 0) Buf = Buf + "Over Cur.";
							if ((R.ushortValue() & (ushort)0x2) != 0) Buf = Buf + " Gnd Over Cur";
							if ((R.ushortValue() & (ushort)0x4) != 0) Buf = Buf + " Over Amp Dmd";
							if ((R.ushortValue() & (ushort)0x8) != 0) Buf = Buf + " Over kW";
							if ((R.ushortValue() & (ushort)0x10) != 0) Buf = Buf + " Over kW Dmd";
							if ((R.ushortValue() & (ushort)0x20) != 0) Buf = Buf + " Over kvar";
							if ((R.ushortValue() & (ushort)0x40) != 0) Buf = Buf + " Over kVA";
							if ((R.ushortValue() & (ushort)0x80) != 0) Buf = Buf + " Over PF Lead";
							if ((R.ushortValue() & (ushort)0x100) != 0) Buf = Buf + " Under PF Lag";
							if ((R.ushortValue() & (ushort)0x200) != 0) Buf = Buf + " Harm. Dist.";
							Buf = Buf + " alarms active";
							break;
					}
					break;

 				// Uses the same count-then-describe scheme as SEA_STR_ALARMSTS, but over eight
 				// bits, 0x1 to 0x80. Higher bits are not counted or named.
 				case (ushort)DDIDefines.SEA_STR_PROTSTS:
					int j = 0;
					// The eight masks are powers of two, so j ends between 0 and 8.
					if ((R.ushortValue() & (ushort)0x1) != 0) j++;
					if ((R.ushortValue() & (ushort)0x2) != 0) j++;
					if ((R.ushortValue() & (ushort)0x4) != 0) j++;
					if ((R.ushortValue() & (ushort)0x8) != 0) j++;
					if ((R.ushortValue() & (ushort)0x10) != 0) j++;
					if ((R.ushortValue() & (ushort)0x20) != 0) j++;
					if ((R.ushortValue() & (ushort)0x40) != 0) j++;
					if ((R.ushortValue() & (ushort)0x80) != 0) j++;
					switch (j)
					{
						case 0:
							Buf = string.Format("Inactive");
							break;
						// With one bit set, 0x10 alone gives Over Voltage Protective alarm active.
						case 1:
							if ((R.ushortValue() & (ushort)0x1) != 0) Buf = string.Format("Neutral Over Current Protective alarm active");
							if ((R.ushortValue() & (ushort)0x2) != 0) Buf = string.Format("Current Unbal. Protective alarm active");
							if ((R.ushortValue() & (ushort)0x4) != 0) Buf = string.Format("Under Voltage Protective alarm active");
							if ((R.ushortValue() & (ushort)0x8) != 0) Buf = string.Format("Voltage Unbal. Protective alarm active");
							if ((R.ushortValue() & (ushort)0x10) != 0) Buf = string.Format("Over Voltage Protective alarm active");
							if ((R.ushortValue() & (ushort)0x20) != 0) Buf = string.Format("Over Reverse kW Protective alarm active");
							if ((R.ushortValue() & (ushort)0x40) != 0) Buf = string.Format("Over Freq. Protective alarm active");
							if ((R.ushortValue() & (ushort)0x80) != 0) Buf = string.Format("Under Freq. Protective alarm active");
							break;
						// With two or more bits set, 0x5 gives "Neu. Over Current Under Volt
						// Protective alarms active". Any list without bit 0x1 starts with a space.
						default:
							Buf = "";
							if ((R.ushortValue() & (ushort)0x1) != 0) Buf = Buf + "Neu. Over Current";
							if ((R.ushortValue() & (ushort)0x2) != 0) Buf = Buf + " Cur. Unbal.";
							if ((R.ushortValue() & (ushort)0x4) != 0) Buf = Buf + " Under Volt";
							if ((R.ushortValue() & (ushort)0x8) != 0) Buf = Buf + " Volt Unbal.";
							if ((R.ushortValue() & (ushort)0x10) != 0) Buf = Buf + " Over Volt";
							if ((R.ushortValue() & (ushort)0x20) != 0) Buf = Buf + " Over Rev kW";
							if ((R.ushortValue() & (ushort)0x40) != 0) Buf = Buf + " Over Freq.";
							if ((R.ushortValue() & (ushort)0x80) != 0) Buf = Buf + " Under Freq.";
							Buf = Buf + " Protective alarms active";
							break;
					}
					break;

 				// Byte 0 is one error code, not a bit mask. Code 0 is No errors, codes 1 to 6 are
 				// named, and any other code is echoed as Unknown error n.
 				case (ushort)DDIDefines.SEA_STR_EMBERROR:
					switch (R.Value[0])
					{
						case 0: Buf = string.Format("No errors"); break;
						case 1: Buf = string.Format("EEPROM write error"); break;
						case 2: Buf = string.Format("Interprocessor comm. failure"); break;
						case 3: Buf = string.Format("Clear trip log error"); break;
						case 4: Buf = string.Format("New trip entry error"); break;
						case 5: Buf = string.Format("Breaker test error"); break;
						case 6: Buf = string.Format("Trip error"); break;
						default:
							Buf = string.Format("Unknown error {0}", R.Value[0]);
							break;
					}
					break;

 				// Byte 0 acts as a validity flag. When it is nonzero, the text shows five words
 				// from offsets 1 to 9, then an ellipsis, then three words from offsets 123, 125
 				// and 127. Only that sample of the block is displayed, never the words in between.
 				case (ushort)DDIDefines.SEA_COMM_MSG:
					if (R.Value[0] != 0) Buf = string.Format("{0} {1} {2} {3} {4}... {5} {6} {7}",
									R.ushortValue(1),
									R.ushortValue(3),
									R.ushortValue(5),
									R.ushortValue(7),
									R.ushortValue(9),
									R.ushortValue(123),
									R.ushortValue(125),
									R.ushortValue(127));
							else Buf = string.Format("No valid data");
					break;

 				// A byte 0 of zero is Disabled; any nonzero value is Enabled.
 				case (ushort)DDIDefines.SEA_COMM_EN:
					if (R.Value[0] != 0) Buf = string.Format("Enabled");
					else Buf = string.Format("Disabled");
					break;

 				// Same two-decimal split as DDI_X1, so 512 prints as 5.12.
 				case (ushort)DDIDefines.SEA_VERSION:
					Buf = string.Format("{0}.{1:D2}", R.ushortValue() / (ushort)100, R.ushortValue() % (ushort)100);
					break;

 				// Only 1 and 2 are named. Zero and every other value read Unknown model.
 				case (ushort)DDIDefines.SEA_FW_MODE:
					if (R.Value[0] == 1) Buf = string.Format("Standard");
					else if (R.Value[0] == 2) Buf = string.Format("Full-Featured");
					else Buf = string.Format("Unknown model");
					break;

 				// Byte 0 holds the wire count directly. Values 3 and 4 are named, and anything
 				// else is Unknown mode.
 				case (ushort)DDIDefines.SEA_SYSTEM_MODE:
					if (R.Value[0] == 3) Buf = string.Format("3 Wire Delta");
					else if (R.Value[0] == 4) Buf = string.Format("4 Wire Wye");
					else Buf = string.Format("Unknown mode");
					break;

 				// Any nonzero byte 0 counts as CT Present.
 				case (ushort)DDIDefines.SEA_CT_CONFIG:
					if (R.Value[0] != 0) Buf = string.Format("CT Present");
					else Buf = string.Format("No CT");
					break;

				// Code 3 names both ST and GF, matching codes 1 and 2 combined, since 1 | 2 = 3.
				// Values above 3 are echoed as an unknown zone interlock code.
				case (ushort)DDIDefines.SEA_ZINT_MODE:
					switch (R.Value[0])
					{
						case 0: Buf = string.Format("Disabled"); break;
						case 1: Buf = string.Format("ST ZI Enabled"); break;
						case 2: Buf = string.Format("GF ZI Enabled"); break;
						case 3: Buf = string.Format("ST & GF ZI Enabled"); break;
						default:
							Buf = string.Format("Unknown zone interlock code {0}", R.Value[0]);
							break;
					}
					break;

				// Zero is shown as Off (0) so that it reads as switched off. Other values print as
				// plain, unscaled numbers.
				case (ushort)DDIDefines.SEA_HARM_THD:
					if (R.ushortValue() == 0) Buf = string.Format("Off (0)");
					else Buf = string.Format("{0}", R.ushortValue());
					break;

				case (ushort)DDIDefines.SEA_LT_DT:
					if (R.Value[0] != 0) Buf = string.Format("Fixed");
					else Buf = string.Format("I squared T");
					break;

				// One byte carries three states: 0 is Disabled, 255 is Function not available, and
				// every other value is Enabled. The first else pairs with the inner if and the
				// second else with the outer if.
				case (ushort)DDIDefines.ON_OFF_DISCRETE2:
					if (R.Value[0] != 0)
						if (R.Value[0] == 255) Buf = string.Format("Function not available");
						else Buf = string.Format("Enabled");
					else Buf = string.Format("Disabled");
					break;

 				// Two bytes are printed as a padded colon pair, so bytes {7, 5} print as 07:05.
 				case (ushort)DDIDefines.SEA_HRMM:
					Buf = string.Format("{0:D2}:{1:D2}", R.Value[0], R.Value[1]);
					break;

 				// Byte 0 is printed with a space and a percent sign and no scaling, so 85 prints
 				// as 85 %.
 				case (ushort)DDIDefines.SEA_PER:
					Buf = string.Format("{0} %", R.Value[0]);
					break;

 				// The digit in each SEA_MLOG constant picks the helper that fills ten strings, and
 				// the suffix picks which of the ten becomes Buf. Log 0 uses constants with no
 				// digit and GetTrip0LabelsAndValues; logs 1 to 4 use GetTrip1LabelsAndValues to
 				// GetTrip4LabelsAndValues.
 				case (ushort)DDIDefines.SEA_MLOG_MSG:
					// The ten locals receive the helper's outputs in a fixed order: message first,
					// then the lntmr, shrttmr, insttmr, gndtmr, neuttmr, curtmr, untmr, ovntmr and
					// remcomtmr strings.
					string omsg0_msg;
					string olntmr0_msg;
					string oshrttmr0_msg;
					string oinsttmr0_msg;
					string ogndtmr0_msg;
					string oneuttmr0_msg;
					string ocurtmr0_msg;
					string ountmr0_msg;
					string ovntmr0_msg;
					string oremcomtmr0_msg;
					
					// C# needs a variable for every out argument, so all ten are passed even
					// though this case keeps only the first one.
					GetTrip0LabelsAndValues(out omsg0_msg,
											out olntmr0_msg,
											out oshrttmr0_msg,
											out oinsttmr0_msg,
											out ogndtmr0_msg,
											out oneuttmr0_msg,
											out ocurtmr0_msg,
											out ountmr0_msg,
											out ovntmr0_msg,
											out oremcomtmr0_msg);
					// Whatever the helper put in the message slot is returned as is, with no
					// further formatting here.
					Buf = omsg0_msg;
					break;
					
 				// Same helper as SEA_MLOG_MSG; this case returns the second output, the lntmr
 				// string.
 				case (ushort)DDIDefines.SEA_MLOG_LNTMR:
					string omsg0_lntmr;
					string olntmr0_lntmr;
					string oshrttmr0_lntmr;
					string oinsttmr0_lntmr;
					string ogndtmr0_lntmr;
					string oneuttmr0_lntmr;
					string ocurtmr0_lntmr;
					string ountmr0_lntmr;
					string ovntmr0_lntmr;
					string oremcomtmr0_lntmr;
					
					GetTrip0LabelsAndValues(out omsg0_lntmr,
											out olntmr0_lntmr,
											out oshrttmr0_lntmr,
											out oinsttmr0_lntmr,
											out ogndtmr0_lntmr,
											out oneuttmr0_lntmr,
											out ocurtmr0_lntmr,
											out ountmr0_lntmr,
											out ovntmr0_lntmr,
											out oremcomtmr0_lntmr);
					Buf = olntmr0_lntmr;
					break;
					
 				// Third output, the shrttmr string, from the log 0 helper.
 				case (ushort)DDIDefines.SEA_MLOG_SHRTTMR:
					string omsg0_shrttmr;
					string olntmr0_shrttmr;
					string oshrttmr0_shrttmr;
					string oinsttmr0_shrttmr;
					string ogndtmr0_shrttmr;
					string oneuttmr0_shrttmr;
					string ocurtmr0_shrttmr;
					string ountmr0_shrttmr;
					string ovntmr0_shrttmr;
					string oremcomtmr0_shrttmr;
					
					GetTrip0LabelsAndValues(out omsg0_shrttmr,
											out olntmr0_shrttmr,
											out oshrttmr0_shrttmr,
											out oinsttmr0_shrttmr,
											out ogndtmr0_shrttmr,
											out oneuttmr0_shrttmr,
											out ocurtmr0_shrttmr,
											out ountmr0_shrttmr,
											out ovntmr0_shrttmr,
											out oremcomtmr0_shrttmr);
					Buf = oshrttmr0_shrttmr;
					break;
					
 				// Fourth output, the insttmr string, from the log 0 helper.
 				case (ushort)DDIDefines.SEA_MLOG_INSTTMR:
					string omsg0_insttmr;
					string olntmr0_insttmr;
					string oshrttmr0_insttmr;
					string oinsttmr0_insttmr;
					string ogndtmr0_insttmr;
					string oneuttmr0_insttmr;
					string ocurtmr0_insttmr;
					string ountmr0_insttmr;
					string ovntmr0_insttmr;
					string oremcomtmr0_insttmr;
					
					GetTrip0LabelsAndValues(out omsg0_insttmr,
											out olntmr0_insttmr,
											out oshrttmr0_insttmr,
											out oinsttmr0_insttmr,
											out ogndtmr0_insttmr,
											out oneuttmr0_insttmr,
											out ocurtmr0_insttmr,
											out ountmr0_insttmr,
											out ovntmr0_insttmr,
											out oremcomtmr0_insttmr);
					Buf = oinsttmr0_insttmr;
					break;
					
 				// Fifth output, the gndtmr string, from the log 0 helper.
 				case (ushort)DDIDefines.SEA_MLOG_GNDTMR:
					string omsg0_gndtmr;
					string olntmr0_gndtmr;
					string oshrttmr0_gndtmr;
					string oinsttmr0_gndtmr;
					string ogndtmr0_gndtmr;
					string oneuttmr0_gndtmr;
					string ocurtmr0_gndtmr;
					string ountmr0_gndtmr;
					string ovntmr0_gndtmr;
					string oremcomtmr0_gndtmr;
					
					GetTrip0LabelsAndValues(out omsg0_gndtmr,
											out olntmr0_gndtmr,
											out oshrttmr0_gndtmr,
											out oinsttmr0_gndtmr,
											out ogndtmr0_gndtmr,
											out oneuttmr0_gndtmr,
											out ocurtmr0_gndtmr,
											out ountmr0_gndtmr,
											out ovntmr0_gndtmr,
											out oremcomtmr0_gndtmr);
					Buf = ogndtmr0_gndtmr;
					break;
					
 				// Sixth output, the neuttmr string, from the log 0 helper.
 				case (ushort)DDIDefines.SEA_MLOG_NEUTTMR:
					string omsg0_neuttmr;
					string olntmr0_neuttmr;
					string oshrttmr0_neuttmr;
					string oinsttmr0_neuttmr;
					string ogndtmr0_neuttmr;
					string oneuttmr0_neuttmr;
					string ocurtmr0_neuttmr;
					string ountmr0_neuttmr;
					string ovntmr0_neuttmr;
					string oremcomtmr0_neuttmr;
					
					GetTrip0LabelsAndValues(out omsg0_neuttmr,
											out olntmr0_neuttmr,
											out oshrttmr0_neuttmr,
											out oinsttmr0_neuttmr,
											out ogndtmr0_neuttmr,
											out oneuttmr0_neuttmr,
											out ocurtmr0_neuttmr,
											out ountmr0_neuttmr,
											out ovntmr0_neuttmr,
											out oremcomtmr0_neuttmr);
					Buf = oneuttmr0_neuttmr;
					break;
					
 				// Seventh output, the curtmr string, from the log 0 helper.
 				case (ushort)DDIDefines.SEA_MLOG_CURTMR:
					string omsg0_curtmr;
					string olntmr0_curtmr;
					string oshrttmr0_curtmr;
					string oinsttmr0_curtmr;
					string ogndtmr0_curtmr;
					string oneuttmr0_curtmr;
					string ocurtmr0_curtmr;
					string ountmr0_curtmr;
					string ovntmr0_curtmr;
					string oremcomtmr0_curtmr;
					
					GetTrip0LabelsAndValues(out omsg0_curtmr,
											out olntmr0_curtmr,
											out oshrttmr0_curtmr,
											out oinsttmr0_curtmr,
											out ogndtmr0_curtmr,
											out oneuttmr0_curtmr,
											out ocurtmr0_curtmr,
											out ountmr0_curtmr,
											out ovntmr0_curtmr,
											out oremcomtmr0_curtmr);
					Buf = ocurtmr0_curtmr;
					break;
					
 				// Eighth output, the untmr string, from the log 0 helper.
 				case (ushort)DDIDefines.SEA_MLOG_UNTMR:
					string omsg0_untmr;
					string olntmr0_untmr;
					string oshrttmr0_untmr;
					string oinsttmr0_untmr;
					string ogndtmr0_untmr;
					string oneuttmr0_untmr;
					string ocurtmr0_untmr;
					string ountmr0_untmr;
					string ovntmr0_untmr;
					string oremcomtmr0_untmr;
					
					GetTrip0LabelsAndValues(out omsg0_untmr,
											out olntmr0_untmr,
											out oshrttmr0_untmr,
											out oinsttmr0_untmr,
											out ogndtmr0_untmr,
											out oneuttmr0_untmr,
											out ocurtmr0_untmr,
											out ountmr0_untmr,
											out ovntmr0_untmr,
											out oremcomtmr0_untmr);
					Buf = ountmr0_untmr;
					break;
					
 				// Ninth output, the ovntmr string, from the log 0 helper.
 				case (ushort)DDIDefines.SEA_MLOG_OVNTMR:
					string omsg0_ovntmr;
					string olntmr0_ovntmr;
					string oshrttmr0_ovntmr;
					string oinsttmr0_ovntmr;
					string ogndtmr0_ovntmr;
					string oneuttmr0_ovntmr;
					string ocurtmr0_ovntmr;
					string ountmr0_ovntmr;
					string ovntmr0_ovntmr;
					string oremcomtmr0_ovntmr;
					
					GetTrip0LabelsAndValues(out omsg0_ovntmr,
											out olntmr0_ovntmr,
											out oshrttmr0_ovntmr,
											out oinsttmr0_ovntmr,
											out ogndtmr0_ovntmr,
											out oneuttmr0_ovntmr,
											out ocurtmr0_ovntmr,
											out ountmr0_ovntmr,
											out ovntmr0_ovntmr,
											out oremcomtmr0_ovntmr);
					Buf = ovntmr0_ovntmr;
					break;
					
 				// Tenth and last output, the remcomtmr string, from the log 0 helper.
 				case (ushort)DDIDefines.SEA_MLOG_REMCOMTMR:
					string omsg0_remcomtmr;
					string olntmr0_remcomtmr;
					string oshrttmr0_remcomtmr;
					string oinsttmr0_remcomtmr;
					string ogndtmr0_remcomtmr;
					string oneuttmr0_remcomtmr;
					string ocurtmr0_remcomtmr;
					string ountmr0_remcomtmr;
					string ovntmr0_remcomtmr;
					string oremcomtmr0_remcomtmr;
					
					GetTrip0LabelsAndValues(out omsg0_remcomtmr,
											out olntmr0_remcomtmr,
											out oshrttmr0_remcomtmr,
											out oinsttmr0_remcomtmr,
											out ogndtmr0_remcomtmr,
											out oneuttmr0_remcomtmr,
											out ocurtmr0_remcomtmr,
											out ountmr0_remcomtmr,
											out ovntmr0_remcomtmr,
											out oremcomtmr0_remcomtmr);
					Buf = oremcomtmr0_remcomtmr;
					break;
					
 				// The SEA_MLOG1 cases mirror the log 0 block field for field but call
 				// GetTrip1LabelsAndValues. A new field added to one log has to be added to all
 				// five blocks in the same position.
 				case (ushort)DDIDefines.SEA_MLOG1_MSG:
					string omsg1_msg;
					string olntmr1_msg;
					string oshrttmr1_msg;
					string oinsttmr1_msg;
					string ogndtmr1_msg;
					string oneuttmr1_msg;
					string ocurtmr1_msg;
					string ountmr1_msg;
					string ovntmr1_msg;
					string oremcomtmr1_msg;
					
					GetTrip1LabelsAndValues(out omsg1_msg,
											out olntmr1_msg,
											out oshrttmr1_msg,
											out oinsttmr1_msg,
											out ogndtmr1_msg,
											out oneuttmr1_msg,
											out ocurtmr1_msg,
											out ountmr1_msg,
											out ovntmr1_msg,
											out oremcomtmr1_msg);
					// The message slot from the log 1 helper is returned unchanged.
					Buf = omsg1_msg;
					break;
					
 				// Second output, lntmr, from the log 1 helper.
 				case (ushort)DDIDefines.SEA_MLOG1_LNTMR:
					string omsg1_lntmr;
					string olntmr1_lntmr;
					string oshrttmr1_lntmr;
					string oinsttmr1_lntmr;
					string ogndtmr1_lntmr;
					string oneuttmr1_lntmr;
					string ocurtmr1_lntmr;
					string ountmr1_lntmr;
					string ovntmr1_lntmr;
					string oremcomtmr1_lntmr;
					
					GetTrip1LabelsAndValues(out omsg1_lntmr,
											out olntmr1_lntmr,
											out oshrttmr1_lntmr,
											out oinsttmr1_lntmr,
											out ogndtmr1_lntmr,
											out oneuttmr1_lntmr,
											out ocurtmr1_lntmr,
											out ountmr1_lntmr,
											out ovntmr1_lntmr,
											out oremcomtmr1_lntmr);
					Buf = olntmr1_lntmr;
					break;
					
 				// Third output, shrttmr, from the log 1 helper.
 				case (ushort)DDIDefines.SEA_MLOG1_SHRTTMR:
					string omsg1_shrttmr;
					string olntmr1_shrttmr;
					string oshrttmr1_shrttmr;
					string oinsttmr1_shrttmr;
					string ogndtmr1_shrttmr;
					string oneuttmr1_shrttmr;
					string ocurtmr1_shrttmr;
					string ountmr1_shrttmr;
					string ovntmr1_shrttmr;
					string oremcomtmr1_shrttmr;
					
					GetTrip1LabelsAndValues(out omsg1_shrttmr,
											out olntmr1_shrttmr,
											out oshrttmr1_shrttmr,
											out oinsttmr1_shrttmr,
											out ogndtmr1_shrttmr,
											out oneuttmr1_shrttmr,
											out ocurtmr1_shrttmr,
											out ountmr1_shrttmr,
											out ovntmr1_shrttmr,
											out oremcomtmr1_shrttmr);
					Buf = oshrttmr1_shrttmr;
					break;
					
 				// Fourth output, insttmr, from the log 1 helper.
 				case (ushort)DDIDefines.SEA_MLOG1_INSTTMR:
					string omsg1_insttmr;
					string olntmr1_insttmr;
					string oshrttmr1_insttmr;
					string oinsttmr1_insttmr;
					string ogndtmr1_insttmr;
					string oneuttmr1_insttmr;
					string ocurtmr1_insttmr;
					string ountmr1_insttmr;
					string ovntmr1_insttmr;
					string oremcomtmr1_insttmr;
					
					GetTrip1LabelsAndValues(out omsg1_insttmr,
											out olntmr1_insttmr,
											out oshrttmr1_insttmr,
											out oinsttmr1_insttmr,
											out ogndtmr1_insttmr,
											out oneuttmr1_insttmr,
											out ocurtmr1_insttmr,
											out ountmr1_insttmr,
											out ovntmr1_insttmr,
											out oremcomtmr1_insttmr);
					Buf = oinsttmr1_insttmr;
					break;
					
 				// Fifth output, gndtmr, from the log 1 helper.
 				case (ushort)DDIDefines.SEA_MLOG1_GNDTMR:
					string omsg1_gndtmr;
					string olntmr1_gndtmr;
					string oshrttmr1_gndtmr;
					string oinsttmr1_gndtmr;
					string ogndtmr1_gndtmr;
					string oneuttmr1_gndtmr;
					string ocurtmr1_gndtmr;
					string ountmr1_gndtmr;
					string ovntmr1_gndtmr;
					string oremcomtmr1_gndtmr;
					
					GetTrip1LabelsAndValues(out omsg1_gndtmr,
											out olntmr1_gndtmr,
											out oshrttmr1_gndtmr,
											out oinsttmr1_gndtmr,
											out ogndtmr1_gndtmr,
											out oneuttmr1_gndtmr,
											out ocurtmr1_gndtmr,
											out ountmr1_gndtmr,
											out ovntmr1_gndtmr,
											out oremcomtmr1_gndtmr);
					Buf = ogndtmr1_gndtmr;
					break;
					
 				// Sixth output, neuttmr, from the log 1 helper.
 				case (ushort)DDIDefines.SEA_MLOG1_NEUTTMR:
					string omsg1_neuttmr;
					string olntmr1_neuttmr;
					string oshrttmr1_neuttmr;
					string oinsttmr1_neuttmr;
					string ogndtmr1_neuttmr;
					string oneuttmr1_neuttmr;
					string ocurtmr1_neuttmr;
					string ountmr1_neuttmr;
					string ovntmr1_neuttmr;
					string oremcomtmr1_neuttmr;
					
					GetTrip1LabelsAndValues(out omsg1_neuttmr,
											out olntmr1_neuttmr,
											out oshrttmr1_neuttmr,
											out oinsttmr1_neuttmr,
											out ogndtmr1_neuttmr,
											out oneuttmr1_neuttmr,
											out ocurtmr1_neuttmr,
											out ountmr1_neuttmr,
											out ovntmr1_neuttmr,
											out oremcomtmr1_neuttmr);
					Buf = oneuttmr1_neuttmr;
					break;
					
 				// Seventh output, curtmr, from the log 1 helper.
 				case (ushort)DDIDefines.SEA_MLOG1_CURTMR:
					string omsg1_curtmr;
					string olntmr1_curtmr;
					string oshrttmr1_curtmr;
					string oinsttmr1_curtmr;
					string ogndtmr1_curtmr;
					string oneuttmr1_curtmr;
					string ocurtmr1_curtmr;
					string ountmr1_curtmr;
					string ovntmr1_curtmr;
					string oremcomtmr1_curtmr;
					
					GetTrip1LabelsAndValues(out omsg1_curtmr,
											out olntmr1_curtmr,
											out oshrttmr1_curtmr,
											out oinsttmr1_curtmr,
											out ogndtmr1_curtmr,
											out oneuttmr1_curtmr,
											out ocurtmr1_curtmr,
											out ountmr1_curtmr,
											out ovntmr1_curtmr,
											out oremcomtmr1_curtmr);
					Buf = ocurtmr1_curtmr;
					break;
					
 				// Eighth output, untmr, from the log 1 helper.
 				case (ushort)DDIDefines.SEA_MLOG1_UNTMR:
					string omsg1_untmr;
					string olntmr1_untmr;
					string oshrttmr1_untmr;
					string oinsttmr1_untmr;
					string ogndtmr1_untmr;
					string oneuttmr1_untmr;
					string ocurtmr1_untmr;
					string ountmr1_untmr;
					string ovntmr1_untmr;
					string oremcomtmr1_untmr;
					
					GetTrip1LabelsAndValues(out omsg1_untmr,
											out olntmr1_untmr,
											out oshrttmr1_untmr,
											out oinsttmr1_untmr,
											out ogndtmr1_untmr,
											out oneuttmr1_untmr,
											out ocurtmr1_untmr,
											out ountmr1_untmr,
											out ovntmr1_untmr,
											out oremcomtmr1_untmr);
					Buf = ountmr1_untmr;
					break;
					
 				// Ninth output, ovntmr, from the log 1 helper.
 				case (ushort)DDIDefines.SEA_MLOG1_OVNTMR:
					string omsg1_ovntmr;
					string olntmr1_ovntmr;
					string oshrttmr1_ovntmr;
					string oinsttmr1_ovntmr;
					string ogndtmr1_ovntmr;
					string oneuttmr1_ovntmr;
					string ocurtmr1_ovntmr;
					string ountmr1_ovntmr;
					string ovntmr1_ovntmr;
					string oremcomtmr1_ovntmr;
					
					GetTrip1LabelsAndValues(out omsg1_ovntmr,
											out olntmr1_ovntmr,
											out oshrttmr1_ovntmr,
											out oinsttmr1_ovntmr,
											out ogndtmr1_ovntmr,
											out oneuttmr1_ovntmr,
											out ocurtmr1_ovntmr,
											out ountmr1_ovntmr,
											out ovntmr1_ovntmr,
											out oremcomtmr1_ovntmr);
					Buf = ovntmr1_ovntmr;
					break;
					
 				// Tenth output, remcomtmr, from the log 1 helper.
 				case (ushort)DDIDefines.SEA_MLOG1_REMCOMTMR:
					string omsg1_remcomtmr;
					string olntmr1_remcomtmr;
					string oshrttmr1_remcomtmr;
					string oinsttmr1_remcomtmr;
					string ogndtmr1_remcomtmr;
					string oneuttmr1_remcomtmr;
					string ocurtmr1_remcomtmr;
					string ountmr1_remcomtmr;
					string ovntmr1_remcomtmr;
					string oremcomtmr1_remcomtmr;
					
					GetTrip1LabelsAndValues(out omsg1_remcomtmr,
											out olntmr1_remcomtmr,
											out oshrttmr1_remcomtmr,
											out oinsttmr1_remcomtmr,
											out ogndtmr1_remcomtmr,
											out oneuttmr1_remcomtmr,
											out ocurtmr1_remcomtmr,
											out ountmr1_remcomtmr,
											out ovntmr1_remcomtmr,
											out oremcomtmr1_remcomtmr);
					Buf = oremcomtmr1_remcomtmr;
					break;
					
 				// The SEA_MLOG2 block uses the same ten-field mapping through
 				// GetTrip2LabelsAndValues, starting here with the message slot.
 				case (ushort)DDIDefines.SEA_MLOG2_MSG:
					string omsg2_msg;
					string olntmr2_msg;
					string oshrttmr2_msg;
					string oinsttmr2_msg;
					string ogndtmr2_msg;
					string oneuttmr2_msg;
					string ocurtmr2_msg;
					string ountmr2_msg;
					string ovntmr2_msg;
					string oremcomtmr2_msg;
					
					GetTrip2LabelsAndValues(out omsg2_msg,
											out olntmr2_msg,
											out oshrttmr2_msg,
											out oinsttmr2_msg,
											out ogndtmr2_msg,
											out oneuttmr2_msg,
											out ocurtmr2_msg,
											out ountmr2_msg,
											out ovntmr2_msg,
											out oremcomtmr2_msg);
					Buf = omsg2_msg;
					break;
					
 				// Second output, lntmr, from the log 2 helper.
 				case (ushort)DDIDefines.SEA_MLOG2_LNTMR:
					string omsg2_lntmr;
					string olntmr2_lntmr;
					string oshrttmr2_lntmr;
					string oinsttmr2_lntmr;
					string ogndtmr2_lntmr;
					string oneuttmr2_lntmr;
					string ocurtmr2_lntmr;
					string ountmr2_lntmr;
					string ovntmr2_lntmr;
					string oremcomtmr2_lntmr;
					
					GetTrip2LabelsAndValues(out omsg2_lntmr,
											out olntmr2_lntmr,
											out oshrttmr2_lntmr,
											out oinsttmr2_lntmr,
											out ogndtmr2_lntmr,
											out oneuttmr2_lntmr,
											out ocurtmr2_lntmr,
											out ountmr2_lntmr,
											out ovntmr2_lntmr,
											out oremcomtmr2_lntmr);
					Buf = olntmr2_lntmr;
					break;
					
 				// Third output, shrttmr, from the log 2 helper.
 				case (ushort)DDIDefines.SEA_MLOG2_SHRTTMR:
					string omsg2_shrttmr;
					string olntmr2_shrttmr;
					string oshrttmr2_shrttmr;
					string oinsttmr2_shrttmr;
					string ogndtmr2_shrttmr;
					string oneuttmr2_shrttmr;
					string ocurtmr2_shrttmr;
					string ountmr2_shrttmr;
					string ovntmr2_shrttmr;
					string oremcomtmr2_shrttmr;
					
					GetTrip2LabelsAndValues(out omsg2_shrttmr,
											out olntmr2_shrttmr,
											out oshrttmr2_shrttmr,
											out oinsttmr2_shrttmr,
											out ogndtmr2_shrttmr,
											out oneuttmr2_shrttmr,
											out ocurtmr2_shrttmr,
											out ountmr2_shrttmr,
											out ovntmr2_shrttmr,
											out oremcomtmr2_shrttmr);
					Buf = oshrttmr2_shrttmr;
					break;
					
 				// Fourth output, insttmr, from the log 2 helper.
 				case (ushort)DDIDefines.SEA_MLOG2_INSTTMR:
					string omsg2_insttmr;
					string olntmr2_insttmr;
					string oshrttmr2_insttmr;
					string oinsttmr2_insttmr;
					string ogndtmr2_insttmr;
					string oneuttmr2_insttmr;
					string ocurtmr2_insttmr;
					string ountmr2_insttmr;
					string ovntmr2_insttmr;
					string oremcomtmr2_insttmr;
					
					GetTrip2LabelsAndValues(out omsg2_insttmr,
											out olntmr2_insttmr,
											out oshrttmr2_insttmr,
											out oinsttmr2_insttmr,
											out ogndtmr2_insttmr,
											out oneuttmr2_insttmr,
											out ocurtmr2_insttmr,
											out ountmr2_insttmr,
											out ovntmr2_insttmr,
											out oremcomtmr2_insttmr);
					Buf = oinsttmr2_insttmr;
					break;
					
 				// Fifth output, gndtmr, from the log 2 helper.
 				case (ushort)DDIDefines.SEA_MLOG2_GNDTMR:
					string omsg2_gndtmr;
					string olntmr2_gndtmr;
					string oshrttmr2_gndtmr;
					string oinsttmr2_gndtmr;
					string ogndtmr2_gndtmr;
					string oneuttmr2_gndtmr;
					string ocurtmr2_gndtmr;
					string ountmr2_gndtmr;
					string ovntmr2_gndtmr;
					string oremcomtmr2_gndtmr;
					
					GetTrip2LabelsAndValues(out omsg2_gndtmr,
											out olntmr2_gndtmr,
											out oshrttmr2_gndtmr,
											out oinsttmr2_gndtmr,
											out ogndtmr2_gndtmr,
											out oneuttmr2_gndtmr,
											out ocurtmr2_gndtmr,
											out ountmr2_gndtmr,
											out ovntmr2_gndtmr,
											out oremcomtmr2_gndtmr);
					Buf = ogndtmr2_gndtmr;
					break;
					
 				// Sixth output, neuttmr, from the log 2 helper.
 				case (ushort)DDIDefines.SEA_MLOG2_NEUTTMR:
					string omsg2_neuttmr;
					string olntmr2_neuttmr;
					string oshrttmr2_neuttmr;
					string oinsttmr2_neuttmr;
					string ogndtmr2_neuttmr;
					string oneuttmr2_neuttmr;
					string ocurtmr2_neuttmr;
					string ountmr2_neuttmr;
					string ovntmr2_neuttmr;
					string oremcomtmr2_neuttmr;
					
					GetTrip2LabelsAndValues(out omsg2_neuttmr,
											out olntmr2_neuttmr,
											out oshrttmr2_neuttmr,
											out oinsttmr2_neuttmr,
											out ogndtmr2_neuttmr,
											out oneuttmr2_neuttmr,
											out ocurtmr2_neuttmr,
											out ountmr2_neuttmr,
											out ovntmr2_neuttmr,
											out oremcomtmr2_neuttmr);
					Buf = oneuttmr2_neuttmr;
					break;
					
 				// Seventh output, curtmr, from the log 2 helper.
 				case (ushort)DDIDefines.SEA_MLOG2_CURTMR:
					string omsg2_curtmr;
					string olntmr2_curtmr;
					string oshrttmr2_curtmr;
					string oinsttmr2_curtmr;
					string ogndtmr2_curtmr;
					string oneuttmr2_curtmr;
					string ocurtmr2_curtmr;
					string ountmr2_curtmr;
					string ovntmr2_curtmr;
					string oremcomtmr2_curtmr;
					
					GetTrip2LabelsAndValues(out omsg2_curtmr,
											out olntmr2_curtmr,
											out oshrttmr2_curtmr,
											out oinsttmr2_curtmr,
											out ogndtmr2_curtmr,
											out oneuttmr2_curtmr,
											out ocurtmr2_curtmr,
											out ountmr2_curtmr,
											out ovntmr2_curtmr,
											out oremcomtmr2_curtmr);
					Buf = ocurtmr2_curtmr;
					break;
					
 				// Eighth output, untmr, from the log 2 helper.
 				case (ushort)DDIDefines.SEA_MLOG2_UNTMR:
					string omsg2_untmr;
					string olntmr2_untmr;
					string oshrttmr2_untmr;
					string oinsttmr2_untmr;
					string ogndtmr2_untmr;
					string oneuttmr2_untmr;
					string ocurtmr2_untmr;
					string ountmr2_untmr;
					string ovntmr2_untmr;
					string oremcomtmr2_untmr;
					
					GetTrip2LabelsAndValues(out omsg2_untmr,
											out olntmr2_untmr,
											out oshrttmr2_untmr,
											out oinsttmr2_untmr,
											out ogndtmr2_untmr,
											out oneuttmr2_untmr,
											out ocurtmr2_untmr,
											out ountmr2_untmr,
											out ovntmr2_untmr,
											out oremcomtmr2_untmr);
					Buf = ountmr2_untmr;
					break;
					
 				// Ninth output, ovntmr, from the log 2 helper.
 				case (ushort)DDIDefines.SEA_MLOG2_OVNTMR:
					string omsg2_ovntmr;
					string olntmr2_ovntmr;
					string oshrttmr2_ovntmr;
					string oinsttmr2_ovntmr;
					string ogndtmr2_ovntmr;
					string oneuttmr2_ovntmr;
					string ocurtmr2_ovntmr;
					string ountmr2_ovntmr;
					string ovntmr2_ovntmr;
					string oremcomtmr2_ovntmr;
					
					GetTrip2LabelsAndValues(out omsg2_ovntmr,
											out olntmr2_ovntmr,
											out oshrttmr2_ovntmr,
											out oinsttmr2_ovntmr,
											out ogndtmr2_ovntmr,
											out oneuttmr2_ovntmr,
											out ocurtmr2_ovntmr,
											out ountmr2_ovntmr,
											out ovntmr2_ovntmr,
											out oremcomtmr2_ovntmr);
					Buf = ovntmr2_ovntmr;
					break;
					
 				// Tenth output, remcomtmr, from the log 2 helper.
 				case (ushort)DDIDefines.SEA_MLOG2_REMCOMTMR:
					string omsg2_remcomtmr;
					string olntmr2_remcomtmr;
					string oshrttmr2_remcomtmr;
					string oinsttmr2_remcomtmr;
					string ogndtmr2_remcomtmr;
					string oneuttmr2_remcomtmr;
					string ocurtmr2_remcomtmr;
					string ountmr2_remcomtmr;
					string ovntmr2_remcomtmr;
					string oremcomtmr2_remcomtmr;
					
					GetTrip2LabelsAndValues(out omsg2_remcomtmr,
											out olntmr2_remcomtmr,
											out oshrttmr2_remcomtmr,
											out oinsttmr2_remcomtmr,
											out ogndtmr2_remcomtmr,
											out oneuttmr2_remcomtmr,
											out ocurtmr2_remcomtmr,
											out ountmr2_remcomtmr,
											out ovntmr2_remcomtmr,
											out oremcomtmr2_remcomtmr);
					Buf = oremcomtmr2_remcomtmr;
					break;
					
 				// The SEA_MLOG3 block uses the same ten-field mapping through
 				// GetTrip3LabelsAndValues, starting with the message slot.
 				case (ushort)DDIDefines.SEA_MLOG3_MSG:
					string omsg3_msg;
					string olntmr3_msg;
					string oshrttmr3_msg;
					string oinsttmr3_msg;
					string ogndtmr3_msg;
					string oneuttmr3_msg;
					string ocurtmr3_msg;
					string ountmr3_msg;
					string ovntmr3_msg;
					string oremcomtmr3_msg;
					
					GetTrip3LabelsAndValues(out omsg3_msg,
											out olntmr3_msg,
											out oshrttmr3_msg,
											out oinsttmr3_msg,
											out ogndtmr3_msg,
											out oneuttmr3_msg,
											out ocurtmr3_msg,
											out ountmr3_msg,
											out ovntmr3_msg,
											out oremcomtmr3_msg);
					Buf = omsg3_msg;
					break;
					
 				// Second output, lntmr, from the log 3 helper.
 				case (ushort)DDIDefines.SEA_MLOG3_LNTMR:
					string omsg3_lntmr;
					string olntmr3_lntmr;
					string oshrttmr3_lntmr;
					string oinsttmr3_lntmr;
					string ogndtmr3_lntmr;
					string oneuttmr3_lntmr;
					string ocurtmr3_lntmr;
					string ountmr3_lntmr;
					string ovntmr3_lntmr;
					string oremcomtmr3_lntmr;
					
					GetTrip3LabelsAndValues(out omsg3_lntmr,
											out olntmr3_lntmr,
											out oshrttmr3_lntmr,
											out oinsttmr3_lntmr,
											out ogndtmr3_lntmr,
											out oneuttmr3_lntmr,
											out ocurtmr3_lntmr,
											out ountmr3_lntmr,
											out ovntmr3_lntmr,
											out oremcomtmr3_lntmr);
					Buf = olntmr3_lntmr;
					break;
					
 				// Third output, shrttmr, from the log 3 helper.
 				case (ushort)DDIDefines.SEA_MLOG3_SHRTTMR:
					string omsg3_shrttmr;
					string olntmr3_shrttmr;
					string oshrttmr3_shrttmr;
					string oinsttmr3_shrttmr;
					string ogndtmr3_shrttmr;
					string oneuttmr3_shrttmr;
					string ocurtmr3_shrttmr;
					string ountmr3_shrttmr;
					string ovntmr3_shrttmr;
					string oremcomtmr3_shrttmr;
					
					GetTrip3LabelsAndValues(out omsg3_shrttmr,
											out olntmr3_shrttmr,
											out oshrttmr3_shrttmr,
											out oinsttmr3_shrttmr,
											out ogndtmr3_shrttmr,
											out oneuttmr3_shrttmr,
											out ocurtmr3_shrttmr,
											out ountmr3_shrttmr,
											out ovntmr3_shrttmr,
											out oremcomtmr3_shrttmr);
					Buf = oshrttmr3_shrttmr;
					break;
					
 				// Fourth output, insttmr, from the log 3 helper.
 				case (ushort)DDIDefines.SEA_MLOG3_INSTTMR:
					string omsg3_insttmr;
					string olntmr3_insttmr;
					string oshrttmr3_insttmr;
					string oinsttmr3_insttmr;
					string ogndtmr3_insttmr;
					string oneuttmr3_insttmr;
					string ocurtmr3_insttmr;
					string ountmr3_insttmr;
					string ovntmr3_insttmr;
					string oremcomtmr3_insttmr;
					
					GetTrip3LabelsAndValues(out omsg3_insttmr,
											out olntmr3_insttmr,
											out oshrttmr3_insttmr,
											out oinsttmr3_insttmr,
											out ogndtmr3_insttmr,
											out oneuttmr3_insttmr,
											out ocurtmr3_insttmr,
											out ountmr3_insttmr,
											out ovntmr3_insttmr,
											out oremcomtmr3_insttmr);
					Buf = oinsttmr3_insttmr;
					break;
					
 				// Fifth output, gndtmr, from the log 3 helper.
 				case (ushort)DDIDefines.SEA_MLOG3_GNDTMR:
					string omsg3_gndtmr;
					string olntmr3_gndtmr;
					string oshrttmr3_gndtmr;
					string oinsttmr3_gndtmr;
					string ogndtmr3_gndtmr;
					string oneuttmr3_gndtmr;
					string ocurtmr3_gndtmr;
					string ountmr3_gndtmr;
					string ovntmr3_gndtmr;
					string oremcomtmr3_gndtmr;
					
					GetTrip3LabelsAndValues(out omsg3_gndtmr,
											out olntmr3_gndtmr,
											out oshrttmr3_gndtmr,
											out oinsttmr3_gndtmr,
											out ogndtmr3_gndtmr,
											out oneuttmr3_gndtmr,
											out ocurtmr3_gndtmr,
											out ountmr3_gndtmr,
											out ovntmr3_gndtmr,
											out oremcomtmr3_gndtmr);
					Buf = ogndtmr3_gndtmr;
					break;
					
 				// Sixth output, neuttmr, from the log 3 helper.
 				case (ushort)DDIDefines.SEA_MLOG3_NEUTTMR:
					string omsg3_neuttmr;
					string olntmr3_neuttmr;
					string oshrttmr3_neuttmr;
					string oinsttmr3_neuttmr;
					string ogndtmr3_neuttmr;
					string oneuttmr3_neuttmr;
					string ocurtmr3_neuttmr;
					string ountmr3_neuttmr;
					string ovntmr3_neuttmr;
					string oremcomtmr3_neuttmr;
					
					GetTrip3LabelsAndValues(out omsg3_neuttmr,
											out olntmr3_neuttmr,
											out oshrttmr3_neuttmr,
											out oinsttmr3_neuttmr,
											out ogndtmr3_neuttmr,
											out oneuttmr3_neuttmr,
											out ocurtmr3_neuttmr,
											out ountmr3_neuttmr,
											out ovntmr3_neuttmr,
											out oremcomtmr3_neuttmr);
					Buf = oneuttmr3_neuttmr;
					break;
					
 				// Seventh output, curtmr, from the log 3 helper.
 				case (ushort)DDIDefines.SEA_MLOG3_CURTMR:
					string omsg3_curtmr;
					string olntmr3_curtmr;
					string oshrttmr3_curtmr;
					string oinsttmr3_curtmr;
					string ogndtmr3_curtmr;
					string oneuttmr3_curtmr;
					string ocurtmr3_curtmr;
					string ountmr3_curtmr;
					string ovntmr3_curtmr;
					string oremcomtmr3_curtmr;
					
					GetTrip3LabelsAndValues(out omsg3_curtmr,
											out olntmr3_curtmr,
											out oshrttmr3_curtmr,
											out oinsttmr3_curtmr,
											out ogndtmr3_curtmr,
											out oneuttmr3_curtmr,
											out ocurtmr3_curtmr,
											out ountmr3_curtmr,
											out ovntmr3_curtmr,
											out oremcomtmr3_curtmr);
					Buf = ocurtmr3_curtmr;
					break;
					
 				// Eighth output, untmr, from the log 3 helper.
 				case (ushort)DDIDefines.SEA_MLOG3_UNTMR:
					string omsg3_untmr;
					string olntmr3_untmr;
					string oshrttmr3_untmr;
					string oinsttmr3_untmr;
					string ogndtmr3_untmr;
					string oneuttmr3_untmr;
					string ocurtmr3_untmr;
					string ountmr3_untmr;
					string ovntmr3_untmr;
					string oremcomtmr3_untmr;
					
					GetTrip3LabelsAndValues(out omsg3_untmr,
											out olntmr3_untmr,
											out oshrttmr3_untmr,
											out oinsttmr3_untmr,
											out ogndtmr3_untmr,
											out oneuttmr3_untmr,
											out ocurtmr3_untmr,
											out ountmr3_untmr,
											out ovntmr3_untmr,
											out oremcomtmr3_untmr);
					Buf = ountmr3_untmr;
					break;
					
 				// Ninth output, ovntmr, from the log 3 helper.
 				case (ushort)DDIDefines.SEA_MLOG3_OVNTMR:
					string omsg3_ovntmr;
					string olntmr3_ovntmr;
					string oshrttmr3_ovntmr;
					string oinsttmr3_ovntmr;
					string ogndtmr3_ovntmr;
					string oneuttmr3_ovntmr;
					string ocurtmr3_ovntmr;
					string ountmr3_ovntmr;
					string ovntmr3_ovntmr;
					string oremcomtmr3_ovntmr;
					
					GetTrip3LabelsAndValues(out omsg3_ovntmr,
											out olntmr3_ovntmr,
											out oshrttmr3_ovntmr,
											out oinsttmr3_ovntmr,
											out ogndtmr3_ovntmr,
											out oneuttmr3_ovntmr,
											out ocurtmr3_ovntmr,
											out ountmr3_ovntmr,
											out ovntmr3_ovntmr,
											out oremcomtmr3_ovntmr);
					Buf = ovntmr3_ovntmr;
					break;
					
 				// Tenth output, remcomtmr, from the log 3 helper.
 				case (ushort)DDIDefines.SEA_MLOG3_REMCOMTMR:
					string omsg3_remcomtmr;
					string olntmr3_remcomtmr;
					string oshrttmr3_remcomtmr;
					string oinsttmr3_remcomtmr;
					string ogndtmr3_remcomtmr;
					string oneuttmr3_remcomtmr;
					string ocurtmr3_remcomtmr;
					string ountmr3_remcomtmr;
					string ovntmr3_remcomtmr;
					string oremcomtmr3_remcomtmr;
					
					GetTrip3LabelsAndValues(out omsg3_remcomtmr,
											out olntmr3_remcomtmr,
											out oshrttmr3_remcomtmr,
											out oinsttmr3_remcomtmr,
											out ogndtmr3_remcomtmr,
											out oneuttmr3_remcomtmr,
											out ocurtmr3_remcomtmr,
											out ountmr3_remcomtmr,
											out ovntmr3_remcomtmr,
											out oremcomtmr3_remcomtmr);
					Buf = oremcomtmr3_remcomtmr;
					break;
					
 				// The SEA_MLOG4 block is the last log, with the same ten-field mapping through
 				// GetTrip4LabelsAndValues, starting with the message slot.
 				case (ushort)DDIDefines.SEA_MLOG4_MSG:
					string omsg4_msg;
					string olntmr4_msg;
					string oshrttmr4_msg;
					string oinsttmr4_msg;
					string ogndtmr4_msg;
					string oneuttmr4_msg;
					string ocurtmr4_msg;
					string ountmr4_msg;
					string ovntmr4_msg;
					string oremcomtmr4_msg;
					
					GetTrip4LabelsAndValues(out omsg4_msg,
											out olntmr4_msg,
											out oshrttmr4_msg,
											out oinsttmr4_msg,
											out ogndtmr4_msg,
											out oneuttmr4_msg,
											out ocurtmr4_msg,
											out ountmr4_msg,
											out ovntmr4_msg,
											out oremcomtmr4_msg);
					Buf = omsg4_msg;
					break;
					
 				// Second output, lntmr, from the log 4 helper.
 				case (ushort)DDIDefines.SEA_MLOG4_LNTMR:
					string omsg4_lntmr;
					string olntmr4_lntmr;
					string oshrttmr4_lntmr;
					string oinsttmr4_lntmr;
					string ogndtmr4_lntmr;
					string oneuttmr4_lntmr;
					string ocurtmr4_lntmr;
					string ountmr4_lntmr;
					string ovntmr4_lntmr;
					string oremcomtmr4_lntmr;
					
					GetTrip4LabelsAndValues(out omsg4_lntmr,
											out olntmr4_lntmr,
											out oshrttmr4_lntmr,
											out oinsttmr4_lntmr,
											out ogndtmr4_lntmr,
											out oneuttmr4_lntmr,
											out ocurtmr4_lntmr,
											out ountmr4_lntmr,
											out ovntmr4_lntmr,
											out oremcomtmr4_lntmr);
					Buf = olntmr4_lntmr;
					break;
					
 				// Third output, shrttmr, from the log 4 helper.
 				case (ushort)DDIDefines.SEA_MLOG4_SHRTTMR:
					string omsg4_shrttmr;
					string olntmr4_shrttmr;
					string oshrttmr4_shrttmr;
					string oinsttmr4_shrttmr;
					string ogndtmr4_shrttmr;
					string oneuttmr4_shrttmr;
					string ocurtmr4_shrttmr;
					string ountmr4_shrttmr;
					string ovntmr4_shrttmr;
					string oremcomtmr4_shrttmr;
					
					GetTrip4LabelsAndValues(out omsg4_shrttmr,
											out olntmr4_shrttmr,
											out oshrttmr4_shrttmr,
											out oinsttmr4_shrttmr,
											out ogndtmr4_shrttmr,
											out oneuttmr4_shrttmr,
											out ocurtmr4_shrttmr,
											out ountmr4_shrttmr,
											out ovntmr4_shrttmr,
											out oremcomtmr4_shrttmr);
					Buf = oshrttmr4_shrttmr;
					break;
					
 				// Fourth output, insttmr, from the log 4 helper.
 				case (ushort)DDIDefines.SEA_MLOG4_INSTTMR:
					string omsg4_insttmr;
					string olntmr4_insttmr;
					string oshrttmr4_insttmr;
					string oinsttmr4_insttmr;
					string ogndtmr4_insttmr;
					string oneuttmr4_insttmr;
					string ocurtmr4_insttmr;
					string ountmr4_insttmr;
					string ovntmr4_insttmr;
					string oremcomtmr4_insttmr;
					
					GetTrip4LabelsAndValues(out omsg4_insttmr,
											out olntmr4_insttmr,
											out oshrttmr4_insttmr,
											out oinsttmr4_insttmr,
											out ogndtmr4_insttmr,
											out oneuttmr4_insttmr,
											out ocurtmr4_insttmr,
											out ountmr4_insttmr,
											out ovntmr4_insttmr,
											out oremcomtmr4_insttmr);
					Buf = oinsttmr4_insttmr;
					break;
					
 				// Fifth output, gndtmr, from the log 4 helper.
 				case (ushort)DDIDefines.SEA_MLOG4_GNDTMR:
					string omsg4_gndtmr;
					string olntmr4_gndtmr;
					string oshrttmr4_gndtmr;
					string oinsttmr4_gndtmr;
					string ogndtmr4_gndtmr;
					string oneuttmr4_gndtmr;
					string ocurtmr4_gndtmr;
					string ountmr4_gndtmr;
					string ovntmr4_gndtmr;
					string oremcomtmr4_gndtmr;
					
					GetTrip4LabelsAndValues(out omsg4_gndtmr,
											out olntmr4_gndtmr,
											out oshrttmr4_gndtmr,
											out oinsttmr4_gndtmr,
											out ogndtmr4_gndtmr,
											out oneuttmr4_gndtmr,
											out ocurtmr4_gndtmr,
											out ountmr4_gndtmr,
											out ovntmr4_gndtmr,
											out oremcomtmr4_gndtmr);
					Buf = ogndtmr4_gndtmr;
					break;
					
 				// Sixth output, neuttmr, from the log 4 helper.
 				case (ushort)DDIDefines.SEA_MLOG4_NEUTTMR:
					string omsg4_neuttmr;
					string olntmr4_neuttmr;
					string oshrttmr4_neuttmr;
					string oinsttmr4_neuttmr;
					string ogndtmr4_neuttmr;
					string oneuttmr4_neuttmr;
					string ocurtmr4_neuttmr;
					string ountmr4_neuttmr;
					string ovntmr4_neuttmr;
					string oremcomtmr4_neuttmr;
					
					GetTrip4LabelsAndValues(out omsg4_neuttmr,
											out olntmr4_neuttmr,
											out oshrttmr4_neuttmr,
											out oinsttmr4_neuttmr,
											out ogndtmr4_neuttmr,
											out oneuttmr4_neuttmr,
											out ocurtmr4_neuttmr,
											out ountmr4_neuttmr,
											out ovntmr4_neuttmr,
											out oremcomtmr4_neuttmr);
					Buf = oneuttmr4_neuttmr;
					break;
					
 				// Seventh output, curtmr, from the log 4 helper.
 				case (ushort)DDIDefines.SEA_MLOG4_CURTMR:
					string omsg4_curtmr;
					string olntmr4_curtmr;
					string oshrttmr4_curtmr;
					string oinsttmr4_curtmr;
					string ogndtmr4_curtmr;
					string oneuttmr4_curtmr;
					string ocurtmr4_curtmr;
					string ountmr4_curtmr;
					string ovntmr4_curtmr;
					string oremcomtmr4_curtmr;
					
					GetTrip4LabelsAndValues(out omsg4_curtmr,
											out olntmr4_curtmr,
											out oshrttmr4_curtmr,
											out oinsttmr4_curtmr,
											out ogndtmr4_curtmr,
											out oneuttmr4_curtmr,
											out ocurtmr4_curtmr,
											out ountmr4_curtmr,
											out ovntmr4_curtmr,
											out oremcomtmr4_curtmr);
					Buf = ocurtmr4_curtmr;
					break;
					
 				// Eighth output, untmr, from the log 4 helper.
 				case (ushort)DDIDefines.SEA_MLOG4_UNTMR:
					string omsg4_untmr;
					string olntmr4_untmr;
					string oshrttmr4_untmr;
					string oinsttmr4_untmr;
					string ogndtmr4_untmr;
					string oneuttmr4_untmr;
					string ocurtmr4_untmr;
					string ountmr4_untmr;
					string ovntmr4_untmr;
					string oremcomtmr4_untmr;
					
					GetTrip4LabelsAndValues(out omsg4_untmr,
											out olntmr4_untmr,
											out oshrttmr4_untmr,
											out oinsttmr4_untmr,
											out ogndtmr4_untmr,
											out oneuttmr4_untmr,
											out ocurtmr4_untmr,
											out ountmr4_untmr,
											out ovntmr4_untmr,
											out oremcomtmr4_untmr);
					Buf = ountmr4_untmr;
					break;
					
 				// Ninth output, ovntmr, from the log 4 helper.
 				case (ushort)DDIDefines.SEA_MLOG4_OVNTMR:
					string omsg4_ovntmr;
					string olntmr4_ovntmr;
					string oshrttmr4_ovntmr;
					string oinsttmr4_ovntmr;
					string ogndtmr4_ovntmr;
					string oneuttmr4_ovntmr;
					string ocurtmr4_ovntmr;
					string ountmr4_ovntmr;
					string ovntmr4_ovntmr;
					string oremcomtmr4_ovntmr;
					
					GetTrip4LabelsAndValues(out omsg4_ovntmr,
											out olntmr4_ovntmr,
											out oshrttmr4_ovntmr,
											out oinsttmr4_ovntmr,
											out ogndtmr4_ovntmr,
											out oneuttmr4_ovntmr,
											out ocurtmr4_ovntmr,
											out ountmr4_ovntmr,
											out ovntmr4_ovntmr,
											out oremcomtmr4_ovntmr);
					Buf = ovntmr4_ovntmr;
					break;
					
 				// Tenth output, remcomtmr, from the log 4 helper.
 				case (ushort)DDIDefines.SEA_MLOG4_REMCOMTMR:
					string omsg4_remcomtmr;
					string olntmr4_remcomtmr;
					string oshrttmr4_remcomtmr;
					string oinsttmr4_remcomtmr;
					string ogndtmr4_remcomtmr;
					string oneuttmr4_remcomtmr;
					string ocurtmr4_remcomtmr;
					string ountmr4_remcomtmr;
					string ovntmr4_remcomtmr;
					string oremcomtmr4_remcomtmr;
					
					GetTrip4LabelsAndValues(out omsg4_remcomtmr,
											out olntmr4_remcomtmr,
											out oshrttmr4_remcomtmr,
											out oinsttmr4_remcomtmr,
											out ogndtmr4_remcomtmr,
											out oneuttmr4_remcomtmr,
											out ocurtmr4_remcomtmr,
											out ountmr4_remcomtmr,
											out ovntmr4_remcomtmr,
											out oremcomtmr4_remcomtmr);
					Buf = oremcomtmr4_remcomtmr;
					break;
					
				// Every type not matched above goes to DDI's own Sprintf. Because Buf is an out
				// argument there, the base method must assign it, which replaces the empty string
				// set at the start.
				default:
					base.Sprintf(R, out Buf);
					break;

			}
			
		}

	}

}
