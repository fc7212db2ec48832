using System;

namespace Siemens.Automation.PMC.Driver.SEA
{
	// Helper fuctions for this driver
	public class DevAnal : Device
	{
		#region Members
		// Last recorded waveform position for each stream, and whether it has been
		// recorded yet.
		private int[] LastWavePos;
		private bool[] LastWavePosSet;

		// Auto-read is done as a series of nested callback functions ending up in the
		// waveform callback.  The following numbers indicate the phase that we are
		// trying to read, and the register to read from.
		private int WaveAutoSaveReadingPhase;
		private int WaveAutoSaveReadingR;  // register that we're waiting for execution on

		private int WaveSaveType = 1;
		private int WaveSaveBuffer = 1;
		#endregion Members

		#region Constructors
		public DevAnal( DDI D ) : base( D )
		{
			this.D = D;

			// Ten slots; the position scan fills slots 0 to 9 from registers 468 to 504.
			LastWavePos = new int[10];
			LastWavePosSet = new bool[10];
			for( int i=0; i<10; i++ )
			{
				LastWavePos[i] = 0;
				LastWavePosSet[i] = false;
			}
		}
		#endregion Constructors

		#region Methods
		// Methods relating to the auto-save function

		// This function is called by the OpenDevice function, so that when the device
		// is opened, autosave is automatically started.
		public override void WaveAutoSaveStart()
		{
			if( !D.WaveAutosave )
				return;

			// Register 504 is the last one polled by WavePositionReg, so its callback fires once
			// all ten positions have been requested.
			D.Regs[ 504 ].CallBack += new DDICallback( WaveAutosaveCallback );
			D.Regs[ WavePositionReg() ].Poll();	// This pretty much kick starts the whole process
		}

		// Find the current wave position, and record it
		public override int WavePositionReg()
		{
			D.Regs[ 468 ].Poll();
			D.Regs[ 472 ].Poll();
			D.Regs[ 476 ].Poll();
			D.Regs[ 480 ].Poll();
			D.Regs[ 484 ].Poll();
			D.Regs[ 488 ].Poll();
			D.Regs[ 492 ].Poll();
			D.Regs[ 496 ].Poll();
			D.Regs[ 500 ].Poll();
			// The caller hooks its callback on this register, so it must stay the last one polled
			// above.
			return 504;	// Final register read
		}

		public void WaveAutosaveCallback( Object o, System.EventArgs ea )
		{
			// Come in from callback, that tells us all the wave numbers that we read.
			D.Regs[ 504 ].CallBack -= new DDICallback( WaveAutosaveCallback );	// remove from override list

			// Compare the new wave number with the old one that we recorded, to see which
			// one has changed.  Then set up a waveform save to archive that wave.
			int i = 0;
			bool Wait = false;
			// Steps of 4 give ten registers, 468, 472 ... 504, matching slots 0 to 9.
			for( int r=468; r<=504; r+=4 )
			{
				int x = (int) D.Regs[r].dValue(); // register returns a double
				if( !LastWavePosSet[i] )
				{
					LastWavePos[i] = x;
					LastWavePosSet[i] = true;
					// Any slot seen for the first time sets a baseline, so no save starts on this
					// pass.
					Wait = true;
				}
				++i;
			}

			// During the first callback after stream is opened, the LastWavePosSet
			// indicates whether this is the first time we've found the code to start
			// listening, or if we've gotten all the way through the most recent waveform
			// save and have gone round the loop again looking for more waveforms.
			// If this is the start, just record the current position, and break the loop
			// by doing nothing more in this callback.
			if( Wait )
			{
				// Check the current position again and queue off more
				D.Regs[ 504 ].CallBack += new DDICallback( WaveAutosaveCallback );
				D.Regs[ WavePositionReg() ].Poll();	// This pretty much kick starts the whole process
				return;
			}

			// If we've got here, then we're here because of a waveform trigger, and LastWavePos
			// has been recorded since then and is up to date.  If we find that the current wave
			// pos is different from what we've recorded, start saving the acquisition to a file
			i = 0;
			for( int r=468; r<=504; r+=4 )
			{
				int x = (int) D.Regs[r].dValue(); // register returns a double
				// Only the first changed slot is saved per pass; others are caught on later passes
				// since their stored value stays stale.
				if( x != LastWavePos[i] )
				{
					LastWavePos[i] = x;
					WaveAutosaveRead( i );
					return;
				}
				++i;
			}

			// Start the polling waveform start positions for more changes, because we haven't
			// found one.
			D.Regs[ 504 ].CallBack += new DDICallback( WaveAutosaveCallback );
			D.Regs[ WavePositionReg() ].Poll();	// This pretty much kick starts the whole process
		}

		public override void WaveAutosaveRead( int Buffer )
		{
			// find the registers for this stream, and send them to get written to the file.
			WaveSaveBuffer = Buffer;
			// Phase counts reads from 1 to 8; WaveSaveCallback resets it to 0 after the eighth.
			WaveAutoSaveReadingPhase += 1;
			int r = D.WaveGetRegNum( WaveAutoSaveReadingPhase, WaveSaveType, Buffer );

			// Record the fact that this register is what determines whether the
			// callback has been called.
			WaveAutoSaveReadingR = r;
			D.Regs[r].CallBack += new DDICallback(this.WaveSaveCallback);
			D.Regs[r].Poll();	// Kick off the next read
		}

		private void WaveSaveCallback( Object o, System.EventArgs ea )
		{
			// Removes the handler from the register read last, before the next read adds one
			// elsewhere.
			D.Regs[ WaveAutoSaveReadingR ].CallBack -= new DDICallback( WaveSaveCallback );
			// Each callback below 8 starts the next read and returns, so the data is gathered only
			// after all eight.
			if( WaveAutoSaveReadingPhase >= 8 )
				WaveAutoSaveReadingPhase = 0;// We are done! reset to 0 to look for next one.
			else
			{
				WaveAutosaveRead( WaveSaveBuffer );
				return;	// Don't fall through until we're done!
			}

			// This is called once the last one is done.
			double[][] WaveData = new double[ 8 ][];
			for( int i=0; i<8; i++ )
				WaveData[i] = D.WaveData( WaveSaveType, i+1, WaveSaveBuffer );

			double Start = D.WaveStartTime( WaveSaveBuffer );
			double Trigger = D.WaveTriggerTime( WaveSaveBuffer );
			double End = D.WaveEndTime( WaveSaveBuffer );

			// Now get the right trigger message for this waveform.
			int r = 467 + (WaveSaveBuffer * 4);
			int prev = r-1;
			// Keeps only the low three bits, so Source is 0 to 7.
			int Source = (int)D.Regs[prev].Value[1] & 0x7;  // C Register.  Clear down to just into 0x00 through 0x07.
			string s = "Event that caused waveform trigger";
			D.Regs[r].Sprintf( out s );
			string Title = "Trigger " + Source.ToString() + ": " + s;

			// Write it out
			this.WaveSave( WaveData, Start, Trigger, End, Title, "Waveform auto-saved" );

			// Look for another one.
			D.Regs[ 504 ].CallBack += new DDICallback( WaveAutosaveCallback );
			D.Regs[ WavePositionReg() ].Poll();	// This pretty much kick starts the whole process
		}
		#endregion Methods
	}
}
