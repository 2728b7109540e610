/*
 * Records the start and end of a calculation as local DateTime.Now stamps and formats them on
 * request; before an Update call a getter formats DateTime.MinValue.
 */
using System;
using QUAMEREX.Utils;

namespace QUAMEREX.PL.Models
{
    public class CalcReportStartEndTimeM : BaseM
    {

        private DateTime startTime;
        private DateTime endTime;



        public string GetStartTime(string dateFormat) 
        {
            return startTime.ToString(dateFormat);
        }

        public string GetEndTime(string dateFormat)
        {
            return endTime.ToString(dateFormat);
        }


        public void UpdateStartTime() 
        {
            startTime = DateTime.Now;
        }

        public void UpdateEndTime()
        {
            endTime = DateTime.Now;
        }

    }
}
