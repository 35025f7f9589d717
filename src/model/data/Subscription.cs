/*
 * Holds a success flag and the name of a subscription plan.
 */
namespace DordaVel.model.data
{
    public class Subscription
    {
        public bool success { get; set; }
        public string subscriptionPlan { get; set; }
    }
}
