/*
 * Static factory: Create forwards to Instance, which must be set first, and
 * StreamSynchronizerBase's constructor calls Create.
 */
namespace Obvevan.Addins.Sdk
{
    public abstract class InstanceCreator
    {
        public abstract T CreateInstance<T>() where T : class;

        public static InstanceCreator Instance { get; set; }

        public static T Create<T>() where T : class
        {
            return Instance.CreateInstance<T>();
        }
    }
}
