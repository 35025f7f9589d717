/*
 * One country in the premium list; getServers flattens the servers of all its cities into a single
 * list.
 */
using System.Collections.Generic;

namespace DordaVel.model.data.servers
{
    public class Country
    {
        public string country { get; set; }
        public string countryCode { get; set; }
        public List<City> cities { get; set; }
    }
}
