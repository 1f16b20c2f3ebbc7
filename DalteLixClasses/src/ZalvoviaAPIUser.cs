namespace DalteLix.Classes
{
    public class ZalvoviaAPIUser
    {
        public ZalvoviaAPIUser()
        {
            UserID = 0;
            Name = "";
            Surname = "";
            DeviceID = "";
            // None until a client is assigned; its stored numeric value must match
            // ZalvoviaClients.ZalvoviaClientID.
            ZalvoviaClientID = EnumZalvoviaClient.None;
        }

        public int UserID { get; set; }

        public string Name { get; set; }

        public string Surname { get; set; }

        public string DeviceID { get; set; }

        public EnumZalvoviaClient ZalvoviaClientID { get; set; }
    }
}
