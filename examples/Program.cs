/*
 * Sets the provider's manager type to ComponentResourceManager, asks it for Program's manager, and
 * prints two strings with that manager's class name. It then shows that choosing a type that is
 * not a resource manager is refused with an ApplicationException.
 */
namespace Example {
    using System;
    using System.Resources;
    using System.ComponentModel;
    using Internationalization.Resources;

    /// <summary>
    /// A caller of <see cref="ResourceManagerProvider"/>: it reads its own Program.resx
    /// (embedded as Example.Program.resources) through a <see cref="ComponentResourceManager"/>.
    /// </summary>
    public class Program {
        public static void Main() {
            ResourceManagerProvider.ResourceManagerType = typeof(ComponentResourceManager);
            ResourceManager resourceManager = ResourceManagerProvider.GetResourceManager(typeof(Program));
            Console.WriteLine(resourceManager.GetType().Name + ": " + resourceManager.GetString("Greeting"));
            Console.WriteLine(resourceManager.GetType().Name + ": " + resourceManager.GetString("Farewell"));

            try {
                // String is not a ResourceManager type, so this assignment throws and the catch
                // prints the refusal message.
                ResourceManagerProvider.ResourceManagerType = typeof(string);
            }
            catch (ApplicationException e) {
                Console.WriteLine("Refused: " + e.Message);
            }
        }
    }
}
