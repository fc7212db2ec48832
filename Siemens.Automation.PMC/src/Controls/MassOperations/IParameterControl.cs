/*
 * A disposable parameter editor for mass operations. It raises an event carrying a bool when
 * validation changes and switches culture on request. It exposes validity flags, a type id and a
 * header text, and builds a parameter collection for a given device action.
 */
using System;
using System.Globalization;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.MassOperations
{
    public enum FirmwareFileCheckResult
    {
        NoLanguagePackPath,
        HasLanguagPackPath
    }

    internal interface IParameterControl : IDisposable
    {
        event EventHandler<EventArgs<bool>> ValidationEvent;

        void ChangeCulture(CultureInfo culture);

        bool IsValid { get; }
        bool IsValidToExecute { get; }
        TypeId TypeId { get; }

        MassOperationParameterCollection GetParameter(PacDeviceAction deviceAction);

        string HeaderText { get; }
    }
}
