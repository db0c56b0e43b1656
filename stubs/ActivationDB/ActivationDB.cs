// Stand-in for ActivationDB, the licence library, which can't be had here. It holds only the
// members that SalonDB calls. The run mode is always TrialMode and nothing can change it, so the
// trial limits stay in force; EndDate is only kept for the settings file and unlocks nothing.
using System;

namespace ActivationDB
{
    public static class Global
    {
        public static DateTime EndDate;

        public static TrialMaker.RunModes RunMode
        {
            get { return TrialMaker.RunModes.TrialMode; }
        }
    }

    public class TrialMaker
    {
        public enum RunModes
        {
            TrialMode
        }
    }
}
