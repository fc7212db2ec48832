/*
 * Keeps one shared BaseParam with In and Ir values. Instance creates it on the first read and
 * returns the same object on every later read. The protected constructor still allows subclasses.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    public class BaseParam
    {
        private static BaseParam s_Instance;

        protected BaseParam()
        {
        }

        public static BaseParam Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new BaseParam();
                }
                return s_Instance;
            }
        }


        public double In { get; set; }

        public double Ir { get; set; }
    }
}
