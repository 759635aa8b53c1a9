/*
 * Checks that ResourceManagerProvider builds a manager of its currently chosen type from a Type,
 * from a base name and assembly, or from those plus a ResourceSet type. It also checks that an out
 * parameter hands back a typed manager. Every assertion compares against one string read directly
 * from the library's embedded resource, so each overload must reach the same data.
 */
namespace Internationalization.Resources.Tests {
    using System;
    using System.Resources;
    using System.Reflection;
    using System.ComponentModel;
    using Xunit;

    /// <summary>
    /// The library's own embedded resource is the data every manager here reads. ResourceManagerType
    /// is static, so these tests share one class (xunit runs them one at a time) and each puts the
    /// default back.
    /// </summary>
    public class ResourceManagerProviderTests : IDisposable {
        private const string BaseName = "Internationalization.Resources.ResourceManagerProviderResources";
        private const string Name = "InvalidResourceManagerType";
        private static readonly Assembly Library = typeof(ResourceManagerProvider).Assembly;
        private static readonly Type ResourcesType = Library.GetType(BaseName);
        /// <summary>
        /// This is read with a plain ResourceManager, apart from the provider, so it serves as the
        /// reference value. It is also the text the provider's refusal message is expected to
        /// carry.
        /// </summary>
        private static readonly string Expected = new ResourceManager(BaseName, Library).GetString(Name);

        /// <summary>
        /// xunit disposes the class instance after each test, so the static type returns to
        /// ResourceManager before the next test runs.
        /// </summary>
        public void Dispose() {
            ResourceManagerProvider.ResourceManagerType = typeof(ResourceManager);
        }

        [Fact]
        public void ChosenTypeIsBuiltAndOtherTypesAreRefused() {
            ResourceManagerProvider.ResourceManagerType = typeof(ComponentResourceManager);
            Assert.IsType<ComponentResourceManager>(ResourceManagerProvider.GetResourceManager(ResourcesType));

            var refused = Assert.Throws<ApplicationException>(
                () => ResourceManagerProvider.ResourceManagerType = typeof(string));
            Assert.Equal(Expected, refused.Message);
            // A refused assignment must leave the earlier choice in place.
            Assert.Equal(typeof(ComponentResourceManager), ResourceManagerProvider.ResourceManagerType);
        }

        [Fact]
        public void FromType() {
            Assert.Equal(Expected, ResourceManagerProvider.GetResourceManager(ResourcesType).GetString(Name));
        }

        [Fact]
        public void FromBaseNameAndAssembly() {
            Assert.Equal(Expected, ResourceManagerProvider.GetResourceManager(BaseName, Library).GetString(Name));
        }

        [Fact]
        public void FromBaseNameAndAssemblyFallsBackToTheTypeConstructor() {
            ResourceManagerProvider.ResourceManagerType = typeof(ComponentResourceManager);
            // Even the base-name overload must return the chosen ComponentResourceManager, not a
            // plain ResourceManager.
            var returned = ResourceManagerProvider.GetResourceManager(BaseName, Library);
            Assert.IsType<ComponentResourceManager>(returned);
            Assert.Equal(Expected, returned.GetString(Name));

            ResourceManagerProvider.GetResourceManager(BaseName, Library, out ComponentResourceManager handedOut);
            Assert.Equal(Expected, handedOut.GetString(Name));
        }

        [Fact]
        public void FromBaseNameAssemblyAndResourceSet() {
            // A caller-supplied ResourceSet type must still yield a manager that finds the same
            // string.
            var manager = ResourceManagerProvider.GetResourceManager(BaseName, Library, typeof(ResourceSet));
            Assert.Equal(Expected, manager.GetString(Name));
        }

        [Fact]
        public void OutOverloadHandsOutTheChosenType() {
            // These two calls run before any type is set in this test, so they check the out
            // overload under the default type.
            ResourceManagerProvider.GetResourceManager(ResourcesType, out ComponentResourceManager fromDefault);
            Assert.Equal(Expected, fromDefault.GetString(Name));
            ResourceManagerProvider.GetResourceManager(BaseName, Library, out ComponentResourceManager byNameFromDefault);
            Assert.Equal(Expected, byNameFromDefault.GetString(Name));

            ResourceManagerProvider.ResourceManagerType = typeof(ComponentResourceManager);
            ResourceManagerProvider.GetResourceManager(ResourcesType, out ComponentResourceManager manager);
            Assert.Equal(Expected, manager.GetString(Name));
        }
    }
}
