/*
 * Holds a city name with top and left values; these are read nested inside each country of the
 * country map response.
 */
namespace DordaVel.model.data
{
    public class CityPoints
    {
        public string name { get; set; }

        public double top { get; set; }

        public double left { get; set; }
    }
}
