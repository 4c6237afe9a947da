/*
 * Holds one ward's location as plain settable data: the VISN, facility and ward, each as a name
 * with an integer IEN, plus a specialty string. No member checks or links these values, so a
 * caller fills them after construction.
 */
namespace BMS.Facade.Data
{
    public class VistaWard
    {
        private string visnName;
        private int visnIen;
        private string facilityName;
        private int facilityIen;
        private string wardName;
        private int wardIen;
        private string specialty;
        /// <summary>
        /// Leaves the string fields null and the IEN fields zero until the setters are called.
        /// </summary>
        public VistaWard()
        {
        }
        public string VisnName
        {
            get { return visnName; }
            set { visnName = value; }
        }
        public int VisnIen
        {
            get { return visnIen; }
            set { visnIen = value; }
        }
        public string FacilityName
        {
            get { return facilityName; }
            set { facilityName = value; }
        }
        public int FacilityIen
        {
            get { return facilityIen; }
            set { facilityIen = value; }
        }
        public string WardName
        {
            get { return wardName; }
            set { wardName = value; }
        }
        public int WardIen
        {
            get { return wardIen; }
            set { wardIen = value; }
        }
        public string Specialty
        {
            get { return specialty; }
            set { specialty = value; }
        }
    }
}
