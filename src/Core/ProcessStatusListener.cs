namespace PrineVik.Core
{
    /// <summary>
    /// A listener found by name in a ProcessStatusListenerCollection.
    /// </summary>
    public class ProcessStatusListener
    {
        public string Name { get; set; }
    }
}
