using System.Data.SQLite;

namespace DalteLix.Classes
{
    public enum EnumThirdPartyInterface
    {
        Pastel = 0,
        Evolution = 1,
        Xero = 2
    }

    /// <summary>
    /// These numbers are stored in the ZalvoviaClientID column. None (0) means "no filter" when
    /// listing data sets.
    /// </summary>
    public enum EnumZalvoviaClient
    {
        None = 0,
        PropertyApp = 1,
        InvoicingApp = 2,
        RelationsApp = 3,
        TicketSystem = 4
    }

}
