/*
 * Holds the square root of three, which the other part of this class uses to convert between
 * phase-to-neutral and line-to-line voltage limits.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices
{
  public partial class PacChannelDescriptor : IChannelDescriptor
  {
    private readonly Single m_SquareRoot3 = (Single)Math.Sqrt(3);
  }
}
