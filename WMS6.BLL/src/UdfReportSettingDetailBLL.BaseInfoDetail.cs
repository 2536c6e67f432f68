/*
 * Changing the active flag of these lines is not supported, and the method always throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;

namespace WMS6.BLL
{
    public partial class UdfReportSettingDetailBLL
    {
        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            throw new NotSupportedException();
        }
    }
}
