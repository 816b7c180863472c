using System;
using System.Collections.Generic;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Poco;
using Obvevan.Core.Synchronizer;
using Action = Obvevan.Core.Poco.Action;
using ActionTemplate = Obvevan.Core.Poco.ActionTemplate;
using Project = Obvevan.Core.Poco.Project;
using Tag = Obvevan.Core.Poco.Tag;
using User = Obvevan.Core.Poco.User;
using UserContactGroup = Obvevan.Core.Poco.UserContactGroup;

namespace Obvevan.Core
{
    /// <summary>
    /// Creates the core's class for each SDK interface, so add-ins build the items the core keeps.
    /// </summary>
    public class CoreInstanceCreator : InstanceCreator
    {
        private static readonly Dictionary<Type, Type> classes = new Dictionary<Type, Type>
        {
            { typeof(IAction), typeof(Action) },
            { typeof(ITag), typeof(Tag) },
            { typeof(IContact), typeof(User) },
            { typeof(IReference), typeof(Reference) },
            { typeof(IProject), typeof(Project) },
            { typeof(IActionTemplate), typeof(ActionTemplate) },
            { typeof(IContactGroup), typeof(UserContactGroup) },
            { typeof(IStreamSynchronizerHelper), typeof(StreamSynchronizerHelper) }
        };

        public override T CreateInstance<T>()
        {
            Type type;
            if (!classes.TryGetValue(typeof(T), out type))
                throw new ObvevanException("No class for " + typeof(T).FullName);
            return (T)Activator.CreateInstance(type);
        }
    }
}
