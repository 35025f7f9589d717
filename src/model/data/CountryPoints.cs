/*
 * Matches one entry of the countries array that getCountriesJson deserializes: a country's name,
 * code, top and left values, and its cities.
 */
using System.Collections.Generic;

namespace DordaVel.model.data
{
    public class CountryPoints
    {
        public string name { get; set; }

        public string countryCode { get; set; }

        public double top { get;set; }

        public double left { get;set; }

        public List<CityPoints> cities { get;set; }
    }
}
