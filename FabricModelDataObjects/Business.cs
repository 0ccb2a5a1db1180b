namespace Fabric.Model.DataObjects
{
    /// <summary>
    /// A business found by the nearby search. Distance is in meters from the searched place.
    /// </summary>
    public class Business
    {
        public string Name { get; set; }

        public double Rating { get; set; }

        public int ReviewCount { get; set; }

        public string Url { get; set; }

        public double Distance { get; set; }
    }
}
