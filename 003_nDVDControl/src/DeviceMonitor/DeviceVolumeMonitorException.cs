/*
 * An ApplicationException subclass that only forwards a message string to its base.
 */
using System;

namespace nDVDControl.DeviceMonitor {

  public class DeviceVolumeMonitorException : ApplicationException {

    public DeviceVolumeMonitorException(string aMessage) : base (aMessage)
    {    
    }
    
  }
}
