/*
 * Base for device upload and download actions: subclasses implement Execute and FinalizeAction and
 * call DoLoad, which runs a protocol executor step by step, advances the progress dialog, tracks
 * each step's outcome and then updates the action's status.
 */
using System;
using System.Linq;
using log4net;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices
{
  public abstract class DeviceActionStrategy
  {
    protected readonly DeviceAction m_Action;
    protected readonly ILog m_Logger;

    protected DeviceActionStrategy( DeviceAction action, ILog logger )
    {
      m_Action = action;
      m_Logger = logger;
    }

    public abstract void FinalizeAction();
    public abstract void Execute();


    public void DoLoad( RequestTypeEnum requestType, TrackableDeviceProperties deviceProperties )
    {
      if ( m_Logger.IsInfoEnabled )
      {
        m_Logger.Info( m_Action.CreateDevicePropertyDump( deviceProperties.DeviceProperties.ToList() ) );
      }

      var executor = m_Action.Master.GetExecutor( requestType, m_Action, deviceProperties.DeviceProperties );
      // Each step adds an equal share of 100 percent, e.g. 8 steps give 12.5; zero steps fall back
      // to 1.
      var stepPercentage = executor.NumberOfSteps != 0 ? Convert.ToDouble( 100 ) / Convert.ToDouble( executor.NumberOfSteps ) : 1;
      var stepCounter = 0;

      bool executelog = false;
      bool stillstep = false;
      bool skipAndLogReadWriteErrors = Siemens.Automation.PMC.Utils.FeatureToggle.SkipAndLogReadWriteErrors.IsActive;

      // Step is called first on every pass. With the toggle off the loop stops at the first false
      // step; with it on, stepping continues until NumberOfSteps passes were made, so failed steps
      // are tracked too.
      while ( (stillstep = executor.Step()) || (skipAndLogReadWriteErrors && stepCounter < executor.NumberOfSteps) )
      {
        m_Action.ProgressBarDialog.PerformStep( stepPercentage );
        deviceProperties.TrackResult( stepCounter, stillstep );
        stepCounter++;
        if (stillstep == false)
        {
          executelog = true;
        }
      }

      bool evaluateAllResultsFor = deviceProperties.EvaluateAllResultsFor();

      // With the toggle on, the executor result sets the status only when EvaluateAllResultsFor
      // returns true.
      if (executelog == true || stillstep == false)
      {
        if(skipAndLogReadWriteErrors == false || evaluateAllResultsFor == true)
        {
          if ( executor.Result.HasValue )
          {
            m_Action.Status.SetFromCallStateEnum( executor.Result.Value );
          }
        }
      }
    }
  }
}
