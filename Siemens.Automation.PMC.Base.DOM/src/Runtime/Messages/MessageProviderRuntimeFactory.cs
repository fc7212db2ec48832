using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Util;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Runtime.Archiving;

namespace Siemens.Automation.PMC.Base.Runtime.Messages
{
  /// <summary>
  /// The factory for MessageProviderRuntimes
  /// </summary>
  public class MessageProviderRuntimeFactory
  {
    #region fields
    //the single instance of this MessageProviderRuntimeFactory
    private static MessageProviderRuntimeFactory _instance;
    /// <summary>
    /// Created once in the constructor and registered under its own ID, so the collector is always
    /// the first entry in both lists.
    /// </summary>
    private MessageCollector messageCollector;
    private SuppressionHandler suppresionHandler;
    private IMessageProviderPersistence archive;
    private IDGenerator generator;
    private bool useBroker = true;
    #endregion

    #region properties
    /// <summary>
    /// Gets the only existing instance.
    /// </summary>
    /// <value>The instance.</value>
    public static MessageProviderRuntimeFactory Instance
    {
      get
      {
        // Double-checked lock on the static sync object, so concurrent first calls create only one
        // factory.
        if (_instance == null)
          lock (sync)
            if (_instance == null)
              _instance = new MessageProviderRuntimeFactory();

        return _instance;
      }
    }
    /// <summary>
    /// Every add and remove updates this dictionary and roList together, so the keyed lookup and
    /// the ordered read-only view stay in step.
    /// </summary>
    private Dictionary<int, IMessageProviderRuntime> messageProviderList = new Dictionary<int, IMessageProviderRuntime>();
    private List<IMessageProviderRuntime> roList = new List<IMessageProviderRuntime>();
    private MessageBroker messageBroker = new MessageBroker("Broker_MPRFactory");
    
    #endregion
    #region Constructor

    private MessageProviderRuntimeFactory()
    {
      generator = new IDGenerator();
      // IDs are handed out counting up from int.MaxValue, and IDs returned by
      // DestroyMessageCollector can be handed out again.
      generator.SetLastAllocatedID(int.MaxValue);
      generator.Direction = IDGeneratorDirection.Increment;

      messageCollector = new MessageCollector(generator.GetNextId());
      messageProviderList.Add(messageCollector.ID, (IMessageProviderRuntime)messageCollector);
      this.roList.Add(messageCollector);

      //suppression handler
      suppresionHandler = new SuppressionHandler();
      // Each message change from the global collector is forwarded to the suppression handler for
      // as long as the factory lives.
      this.messageCollector.MessageChanged +=
        new EventHandler<Datatypes.Events.MessageChangedEventArgs>(suppresionHandler.MessageChanged);
      
    }
    #endregion

    /// <summary>
    /// Internal use only for unit tests.
    /// </summary>
    /// <value><c>true</c> if [use broker]; otherwise, <c>false</c>.</value>
    internal bool UseBroker
    {
      get{ return useBroker; }
      set
      {
        this.useBroker = value;
        // Without the broker, new MPRs get a null broker, so this is logged at fatal level.
        if (!this.useBroker)
        {
          logger.Fatal("BROKER THREAD IS DISABLED. IF THIS IS NOT A UNIT TEST: FIXME!");
        }
      }
    }

    /// <summary>
    /// Adds the MPR to the list of MessageProviderRuntimes
    /// </summary>
    /// <param name="mpr">The mpr.</param>
    private void AddMPR(MessageProviderRuntime mpr)
    {
      // Duplicate IDs are rejected before anything changes, so a failed add leaves both lists
      // untouched.
      if (this.messageProviderList.ContainsKey(mpr.ID))
      {
        throw new ArgumentException("The key is already used: " + mpr.ID);
      }

      this.messageProviderList.Add(mpr.ID, mpr);
      this.roList.Add(mpr);

      // If the global collector refuses the MPR, both lists are rolled back and the exception is
      // rethrown, so the lists never hold an MPR the collector lacks.
      try
      {
        messageCollector.AddMessageProvider(mpr);
      }
      catch (Exception ex)
      {
        this.messageProviderList.Remove(mpr.ID);
        this.roList.Remove(mpr);

        logger.Error("Problem adding a MPR to the global collector: " + ex + " (removing the MPR again.)");
        logger.Error(ex);
        throw;
      }
    }

    /// <summary>
    /// Removes a MPR from the global factory by its id.
    /// </summary>
    /// <param name="forID">The id for which to remove the MPR from the global factory.</param>
    private void RemoveMPR(int forID)
    {
      IMessageProviderRuntime imp;
      // Deleting an unknown ID does nothing.
      if (!messageProviderList.TryGetValue(forID, out imp))
        return;

      messageProviderList.Remove(forID);
      roList.Remove(imp);

      messageCollector.RemoveMessageProviderByID(forID);
    }

    #region Persistence

    /// <summary>
    /// To set where to persist the MPRs.
    /// </summary>
    public IMessageProviderPersistence Archive
    {
      set
      {
        // Setting the archive again replaces it and only logs an error. A null value fails when
        // the count is logged.
        lock (this)
        {
          if (archive != null)
            logger.Error("The archive is already set. Re-setting, but FIXME.");

          archive = value;

          logger.Info("IMessageProviderPersistence Archive is set.");
          logger.Info("Archive contains " + archive.GetMessageProviderIds().Count + " MPRs.");

        }
      }
    }

    public void Persist()
    {
      lock (this)
      {
        // A failure in one MPR is logged and the loop continues; only failures outside the loop
        // abort the whole run.
        try
        {
          if (archive == null)
          {
            logger.Error("The archive is not set. Cannot persist.");
            return;
          }

          logger.Info("Starting to persist...");
          DateTime start = DateTime.UtcNow;

          IDictionary<int, int> mprIDs = archive.GetMessageProviderIds();
          logger.Info("The archive contains " + mprIDs.Count + " MPRs already.");

          int persistedMprs = 0;
          foreach (IMessageProviderRuntime imp in this.messageProviderList.Values)
          {
            // Only MessageProviderRuntime entries are persisted, so the global collector is
            // skipped.
            if (imp is MessageProviderRuntime)
            {
              try
              {
                MessageProviderRuntime mpr = imp as MessageProviderRuntime;

                if (logger.IsInfoEnabled)
                  logger.Info("Persisting " + mpr);

                mpr.Persist(archive);
                persistedMprs++;
              }
              catch (Exception ex)
              {
                logger.Error("Problem persisting a MPR: " + ex);
                logger.Debug(ex);
              }
            }
          }
          TimeSpan ts = DateTime.UtcNow - start;
          logger.Info("Persisted  " + persistedMprs + " MPRs.. Took: " + ts.TotalSeconds + " secs.");

        }
        catch (Exception ex)
        {
          logger.Error("Persistence FAILED: " + ex);
          logger.Debug(ex);
        }
      }
    }

    #endregion

    public IMessageProviderRuntimeSendable LoadOrCreate(IMessageConfigHolder ch)
    {
      lock (this)
      {
        // An archived state wins over a fresh instance. A failed load falls back to a new, empty
        // MPR under the same ID.
        MessageProviderRuntime mpr = TryGetFromArchive(ch);//first try to get from db
        if (mpr == null)
          mpr = new MessageProviderRuntime(ch, useBroker ? messageBroker : null);

        // AddMPR throws if this ID is already registered, so calling this twice for one config
        // holder fails.
        AddMPR(mpr);
        return mpr;
      }
    }

    private MessageProviderRuntime TryGetFromArchive(IMessageConfigHolder ch)
    {
      if (archive == null)
        return null;

      if (!archive.ExistsMessageProvider(ch.ID))
        return null;

      logger.Info("MPR with id " + ch.ID + " found in persistent storage. Loading...");
      try
      {

        MessageProviderRuntime mpr = new MessageProviderRuntime(ch, archive, useBroker ? messageBroker : null);
        logger.Info("MPR load success: " + mpr);
        return mpr;

      }
      catch(Exception ex)
      {
        logger.Error("Problem loading: " + ex);
        if(logger.IsDebugEnabled)
          logger.Debug(ex);
      }
      return null;
    }

    public IMessageCollector CreateNewMessageCollector()
    {
      lock (this)
      {
        // The new collector is neither registered in the factory lists nor hooked to the
        // suppression handler.
        return new MessageCollector(generator.GetNextId());
      }
    }

    public void Suspend()
    {
      this.messageBroker.Suspend();
    }
    public void Resume()
    {
      this.messageBroker.Resume();
    }

    public void DestroyMessageCollector(IMessageCollector toDestroy)
    {
      lock (this)
      {
        // The ID goes back to the generator before disposal, so a later CreateNewMessageCollector
        // may reuse it.
        generator.AddFreeId(toDestroy.ID);
        toDestroy.Dispose();
      }
    }

    public void Delete(IMessageProviderRuntimeSendable toDel)
    {
      if (logger.IsInfoEnabled)
        logger.Info("Deleting a MPR with id: " + toDel.ID);

      lock (this)
      {
        // For an unknown ID this returns null, RemoveMPR does nothing and nothing is disposed.
        IMessageProviderRuntime mpr = this.GetMessageProviderRuntime(toDel.ID);

        this.RemoveMPR(toDel.ID);
        if (mpr != null)
          mpr.Dispose();
      }
    }

    /// <summary>
    /// Determines whether the specified id entity is known here.
    /// </summary>
    /// <param name="withID">the entity id.</param>
    /// <returns>
    /// 	<c>true</c> if the specified id entity knows a MessageProvider already; otherwise, <c>false</c>.
    /// </returns>
    public bool ContainsMessageProvider(int withID)
    {
      lock (this)
      {
        return this.messageProviderList.ContainsKey(withID);
      }
    }

    public IMessageProviderRuntime GetMessageProviderRuntime(int idEntity)
    {
      lock (this)
      {
        IMessageProviderRuntime mprEntity = null;
        this.messageProviderList.TryGetValue(idEntity, out mprEntity);

        return mprEntity;
      }
    }


    /// <summary>
    /// Gets the global message collector.
    /// </summary>
    /// <value>The global message collector.</value>
    public IMessageProviderRuntime GlobalMessageCollector
    {
      get
      {
        lock (this)
        {
          return messageCollector;
        }
      }
    }

    /// <summary>
    /// Gets a readonly view on the MessageProviderList  .
    /// </summary>
    /// <value>The message provider list RO.</value>
    public ReadOnlyCollection<IMessageProviderRuntime> MessageProviderListRO
    {
      get
      {
        lock (this)
        {
          // A read-only wrapper over the live list, so later adds and removes show through it.
          return this.roList.AsReadOnly() ;
        }
      }
    }

    /// <summary>
    /// Gets the message provider runtime for message ID.
    /// </summary>
    /// <param name="idMessage">The id message.</param>
    public IMessageProviderRuntime GetMessageProviderRuntimeForMessageID(int idMessage)
    {
      lock (this)
      {
        // A linear scan; the first matching MessageProviderRuntime wins and the global collector
        // is never returned.
        foreach (IMessageProviderRuntime mp in this.messageProviderList.Values)
          if (mp is MessageProviderRuntime && mp.ContainsMessage(idMessage))
            return mp;
      }
      return null;
    }

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </returns>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("# MPRs: ");
      sb.Append(this.messageProviderList.Count);

      // The per-MPR listing is added only when info logging is on, to keep the output short
      // otherwise.
      if (logger.IsInfoEnabled)
      {
        sb.AppendLine();
        foreach (IMessageProviderRuntime mpr in this.messageProviderList.Values)
          sb.AppendLine(mpr.ToString());
      }
      return sb.ToString();
    }

    private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    private static object sync = new object();
  }
}
