/*
 * One city in the premium server list, with its title and the servers located there.
 */
using System.Collections.Generic;

namespace DordaVel.model.data.servers
{
    public class City
    {
        public string title { get; set; }
        public List<Server> servers { get; set; }
    }
}
