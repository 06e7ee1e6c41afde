using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace nDVDControl.DeviceMonitor {

  /// <summary>
  /// Raised with the unit mask of the volumes that arrived or left; bit 0 is drive A.
  /// </summary>
  public delegate void DeviceVolumeAction(int aMask);

  /// <summary>
  /// Watches the window messages of a form for WM_DEVICECHANGE volume broadcasts and raises
  /// OnVolumeInserted or OnVolumeRemoved with the unit mask of the drives concerned.
  /// </summary>
  public class DeviceVolumeMonitor : NativeWindow {

    private const int WM_DEVICECHANGE = 0x0219;
    private const int DBT_DEVICEARRIVAL = 0x8000;
    private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
    private const int DBT_DEVTYP_VOLUME = 0x0002;

    /// <summary>
    /// DEV_BROADCAST_VOLUME: the header (size, device type, reserved) followed by the unit
    /// mask and the flags (DBTF_MEDIA when a disc came or went rather than a drive).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct DEV_BROADCAST_VOLUME {
      public int dbcv_size;
      public int dbcv_devicetype;
      public int dbcv_reserved;
      public int dbcv_unitmask;
      public short dbcv_flags;
    }

    public event DeviceVolumeAction OnVolumeInserted;
    public event DeviceVolumeAction OnVolumeRemoved;

    /// <summary>
    /// Starts watching the window whose handle is given; the form's own message handling goes
    /// on as before, the monitor only looks at the messages passing by.
    /// </summary>
    public DeviceVolumeMonitor(IntPtr aHandle)
    {
      if (aHandle == IntPtr.Zero)
        throw new DeviceVolumeMonitorException("Invalid window handle: the monitor needs the handle of a created window.");
      AssignHandle(aHandle);
    }

    protected override void WndProc(ref Message m)
    {
      base.WndProc(ref m);
      if (m.Msg != WM_DEVICECHANGE || m.LParam == IntPtr.Zero)
        return;
      int Event = m.WParam.ToInt32();
      if (Event != DBT_DEVICEARRIVAL && Event != DBT_DEVICEREMOVECOMPLETE)
        return;
      DEV_BROADCAST_VOLUME Volume = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_VOLUME));
      if (Volume.dbcv_devicetype != DBT_DEVTYP_VOLUME)
        return;
      DeviceVolumeAction Handler = Event == DBT_DEVICEARRIVAL ? OnVolumeInserted : OnVolumeRemoved;
      if (Handler != null)
        Handler(Volume.dbcv_unitmask);
    }

    /// <summary>
    /// Gives the root paths of the drives set in a unit mask, in drive order and comma
    /// separated: 0x10 gives "E:\", 0x18 gives "D:\,E:\".
    /// </summary>
    public string MaskToLogicalPaths(int aMask)
    {
      StringBuilder Paths = new StringBuilder();
      for (int Drive = 0; Drive < 26; Drive++) {
        if ((aMask & (1 << Drive)) == 0)
          continue;
        if (Paths.Length > 0)
          Paths.Append(",");
        Paths.Append((char)('A' + Drive)).Append(@":\");
      }
      return Paths.ToString();
    }

  }
}
