/*
 * Runs property initializers against a property service, either resolved from a StructureMap
 * context or passed in directly. The context-based methods call each registered
 * IPropertyInitializer or IInitializeFromPropertyService in the order resolved and log each one by
 * type name. Calling CallPropertyInitializers first lets InitializeFrom read the defaults those
 * initializers stored.
 */
using log4net;
using StructureMap;

namespace Tormera.Common.Services
{
    public static class PropertyServiceExtensions
    {
        private static readonly ILog Log = typeof(PropertyServiceExtensions).Log();

        public static void CallPropertyInitializers(this IPropertyService service, StructureMap.IContext context)
        {
            var initializers = context.GetAllInstances<IPropertyInitializer>();
            foreach (var initializer in initializers)
            {
                Log.Debug("Property initialization : " + initializer.GetType().Name + ".");

                try
                {
                    initializer.InitializePropertiesIn(service);
                }
                catch (System.Exception e)
                {
                    // A failing initializer is logged and skipped rather than rethrown, so the
                    // remaining initializers still run.
                    Log.Error("Exception in property initialization processing using " + initializer.GetType().Name + ".", e);
                }
            }
        }

        public static void CallPostInitializationProcessing(this IPropertyService service, StructureMap.IContext context)
        {
            var initializers = context.GetAllInstances<IInitializeFromPropertyService>();
            foreach (var initializer in initializers)
            {
                Log.Debug("Post initialization processing : " + initializer.GetType().Name + ".");

                try
                {
                    initializer.InitializeFrom(service);
                }
                catch (System.Exception e)
                {
                    // As above, one failure does not stop the other post-initialization handlers.
                    Log.Error("Exception in post property initialization processing using " + initializer.GetType().Name + ".", e);
                }
            }
        }

        /// <summary>
        /// Unlike the context-based methods, an exception here propagates and skips the remaining
        /// initializers; the same service is returned so calls can be chained.
        /// </summary>
        public static TPropertyService InitializedWith<TPropertyService>(this TPropertyService service, params IPropertyInitializer[] initializers) where TPropertyService : IPropertyService
        {
            foreach (var initializer in initializers)
            {
                initializer.InitializePropertiesIn(service);
            }

            return service;
        }
    }
}
