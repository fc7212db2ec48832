/*
 * Outcome of one conversion: a success flag, the file name the converter returned, and an optional
 * disposable that is released when the result is disposed.
 */
using System;

namespace Siemens.Automation.PMC.Business.Conversion
{
    internal class ProjectConverterResult : IDisposable
    {
        internal IDisposable CleanUp { get; set; }

        internal bool IsSuccess { get; private set; }

        internal string FileName { get; private set; }

        internal ProjectConverterResult(bool isSuccess, string fileName, IDisposable cleanUp = null)
        {
            CleanUp = cleanUp;
            IsSuccess = isSuccess;
            FileName = fileName;
        }

        /// <summary>
        /// Does nothing when CleanUp is null; disposing twice disposes CleanUp twice.
        /// </summary>
        public void Dispose()
        {
            if (CleanUp != null)
            {
                CleanUp.Dispose();
            }
        }
    }
}
