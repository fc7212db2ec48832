using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.MCCB;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
   /// <summary>
   /// This event is logged when a breaker has been activated.
   /// </summary>
   public class BreakerActivated : SnGEvent, ISnGEvent
   {
      /// <summary>
      /// Returns an id of the event.
      /// </summary>
      EventId ISnGEvent.Id
      {
         // The id and the mnemonic for breaker activation events.
         get { return EventId.BreakerActivated; }
      }

      /// <summary>
      /// This event information constant.
      /// </summary>
      string ISnGEvent.Mnemonic
      {
         get { return "BREAKER_ACTIVATED"; }
      }

      /// <summary>
      /// Returns the list of the sizes of the escort values.
      /// </summary>
      /// <returns>A list where every item represents the size of one event item.
      /// No value means that all escort values have been read.
      /// An exception is thrown if more values have been read.</returns>
      public int[] GetSizesOfParameter()
      {
         // Four values of 20, 16, 32 and 22 bytes. Indexes 2 and 3 supply the plant id and the
         // location id.
         return new[] { 20, 16, 32, 22 };
      }

      /// <summary>
      /// Returns the description of the event.
      /// </summary>
      /// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
      public string GetText(MessageLogEntry entry)
      {
         // Indexes 2 and 3 must match the size list above. When both ids are blank, the plain
         // activation text is shown.
         return GetTextBreakerId(entry, 2, 3, BDSMessages.EventBreakerActivated, BDSMessages.EventBreakerActivatedWithId);
      }
   }
}
