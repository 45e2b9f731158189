/*
 * Reads the Appsflyer developer key, app id and event-reporting switch from a JSON object.
 */
using System;
using System.Linq;

using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    class AppsflyerConfiguration : IAppsflyerConfiguration
    {
        public AppsflyerConfiguration()
        {
        }

        public string DeveloperKey { get; private set; }
        public string AppId { get; private set; }
        public bool EventReportingEnabled { get; private set; }

        public void Read(IJSonObject input)
        {
            DeveloperKey = input["developer_key"].StringValue;
            AppId = input["app_id"].StringValue;
            // A missing events_reporting_enabled member yields false because the && stops before
            // indexing. The two string members, by contrast, are indexed directly.
            EventReportingEnabled = input.Contains("events_reporting_enabled") && input["events_reporting_enabled"].BooleanValue;
        }
    }
}
