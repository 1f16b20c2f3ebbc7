/*
 * Plain data holder pairing a numeric ID with a code and description.
 */
namespace MelvaLin.Classes
{
    public class EvoBranch
    {
        public int      ID { get; set; }
        public string   Code { get; set; }
        public string   Description { get; set; }
    }
}
