namespace Internationalization.Resources {
    using System;
    using System.Resources;
    using System.Reflection;
    using System.ComponentModel;

    /// <summary>
    /// Creates instances of <see cref="ResourceManager"/> or one of its subclasses.
    /// This allows you to change which subclass is constructed by this class.
    /// </summary>
    public class ResourceManagerProvider {
        /// <summary>
        /// This static field is shared by every caller in the AppDomain and has no locking.
        /// Changing it switches the type used by all later GetResourceManager calls. Managers built
        /// before the change are not affected.
        /// </summary>
        private static Type _resourceManagerType = typeof(ResourceManager);

        /// <summary>
        /// Either <see cref="ResourceManager"/> or one of its subclasses.
        /// You can control the behavior of this class by setting this
        /// property to a type that is a subclass of <see cref="ResourceManager"/> including
        /// <see cref="ResourceManager"/> itself.
        /// </summary>
        /// <exception cref="ApplicationException">
        /// Thrown if the value set should not be either <see cref="ResourceManager"/> nor a subclass of
        /// that class.
        /// </exception>
        public static Type ResourceManagerType {
            get {
                // This is read without synchronization, so a concurrent set may or may not be seen
                // by a call that is already in progress.
                return _resourceManagerType;
            }
            set {
                // Exact ResourceManager is matched by full name because IsSubclassOf is false for
                // the type itself. A null value throws NullReferenceException here, not
                // ApplicationException. A type from another assembly that has the same full name
                // also passes this check.
                if (value.FullName != "System.Resources.ResourceManager"
                    && value.IsSubclassOf(typeof(ResourceManager)) == false) {
                    // The field stays unchanged when this throws, so the last valid type remains
                    // in effect.
                    throw new ApplicationException(ResourceManagerProviderResources.InvalidResourceManagerType);
                }
                // The setter only checks the inheritance relationship. It does not check that the
                // type has public constructors matching the argument lists used by the
                // GetResourceManager overloads, so a type without them fails only when those
                // overloads are called.
                _resourceManagerType = value;
            }
        }

		/// <summary>
		/// Retrieves a <see cref="ComponentResourceManager"/> for the sub-class specified in
		/// <see cref="ResourceManagerType"/>.  This method obtains the <see cref="ResourceManager.BaseName"/> 
		/// and <see cref="ResourceManager.ResourceSet"/> information from the specified type, which must
		/// have a <see cref="Type.Namespace"/> and <see cref="MemberInfo.Name"/> that correctly corresponds
		/// to those of the binary resource."
		/// </summary>
		/// <param name="type">The <see cref="Type"/> object from which to infer the <see cref="ResourceManager.BaseName"/> and 
		///     <see cref="ResourceManager.ResourceSet"/> information.</param>
		/// <param name="resourceManager">The resultant new instance that was derived from the <see cref="ResourceManagerType"/>.
		///     It is a sub-class of <see cref="ComponentResourceManager"/>, which is a subclass of <see cref="ResourceManager"/>.</param>
		/// <remarks>
		/// This method calls the constructor of the <see cref="ResourceManager"/> class
		/// <seealso cref="ResourceManager(Type)"/> that takes a Type object as an argument
		/// and thus requires that the <see cref="ResourceManagerType"/> class do the same.  Because this
		/// overrided method does not accept a binary resource name, you must ensure the <paramref name="type" />
		/// objects <see cref="MemberInfo.Name"/> and <see cref="Type.Namespace"/> information consistent with the
		/// naming conventions required by the <see cref="ResourceManager"/>.  For example:
		/// <quote>
		/// Given a <see cref="Type.Namespace"/> of global::Utilities.Internationalization.Intl and
		/// a <see cref="MemberInfo.Name"/> of Demographics, you should ensure that an embedded resource of
		/// Utilities.Internationalization.Intl.Demographics.resources are available from this Assembly.
		/// </quote>
		/// </remarks>
		public static void GetResourceManager(Type type, out ComponentResourceManager resourceManager) {
            // While ResourceManagerType is plain ResourceManager (the default),
            // ComponentResourceManager itself is built. Any other chosen type must be
            // ComponentResourceManager or derive from it, or the cast throws InvalidCastException
            // after the instance has been built.
            resourceManager = _resourceManagerType == typeof(ResourceManager)
                ? new ComponentResourceManager(type)
                : (ComponentResourceManager)Activator.CreateInstance(_resourceManagerType,
                    new object[] { type });
		}

		/// <summary>
		/// Retrieves a <see cref="ComponentResourceManager"/> for the sub-class specified in
		/// <see cref="ResourceManagerType"/>.  You should pass a <see cref="ResourceManager.BaseName"/> and 
		/// <see cref="ResourceManager.ResourceSet"/> that correctly corresponds to the binary resource object.
		/// </summary>
		/// <param name="baseName">The root name of the resource.  For example, the
		/// root name for the resource file named "MyResource.en-US.resources" could be "MyResource".</param>
		/// <param name="assembly">The main <see cref="Assembly"/> for the resources.</param>
		/// <param name="resourceManager">The resultant new instance that was derived from the <see cref="ResourceManagerType"/>.
		///     It is a sub-class of <see cref="ComponentResourceManager"/>, which is a subclass of <see cref="ResourceManager"/>.</param>
		public static void GetResourceManager(string baseName, Assembly assembly, out ComponentResourceManager resourceManager) {
            // This has the same fallback as the ResourceManager-returning overload, and the same
            // default as the overload above. ComponentResourceManager has no (string, Assembly)
            // constructor, so the default takes the fallback's (Type) path.
            resourceManager = _resourceManagerType == typeof(ResourceManager)
                ? new ComponentResourceManager(assembly.GetType(baseName))
                : (ComponentResourceManager)GetResourceManager(baseName, assembly);
		}

		/// <summary>
		/// Retrieves a <see cref="ComponentResourceManager"/> for the sub-class specified in
		/// <see cref="ResourceManagerType"/>.
		/// </summary>
		/// <param name="baseName">The root name of the resource.  For example, the
		/// root name for the resource file named "MyResource.en-US.resources" could be "MyResource".</param>
		/// <param name="assembly">The main <see cref="Assembly"/> for the resources.</param>
		/// <param name="usingResourceSet">A class that is a <see cref="ResourceSet"/>.</param>
		/// <param name="resourceManager">The resultant new instance that was derived from the <see cref="ResourceManagerType"/>.
		///     It is a sub-class of <see cref="ComponentResourceManager"/>, which is a subclass of <see cref="ResourceManager"/>.</param>
		public static void GetResourceManager(string baseName, Assembly assembly, Type usingResourceSet, out ComponentResourceManager resourceManager) {
            // This needs a public (string, Assembly, Type) constructor on the chosen type, and the
            // result must cast to ComponentResourceManager. Any exception thrown inside the
            // constructor reaches the caller wrapped in a TargetInvocationException.
            // ComponentResourceManager itself has no such constructor, so with the default this
            // throws InvalidCastException.
            resourceManager = (ComponentResourceManager)Activator.CreateInstance(
                _resourceManagerType,
                new object[] { baseName, assembly, usingResourceSet });
		}


		/// <summary>
		/// Retrieves a <see cref="ResourceManager"/> for the sub-class specified in
		/// <see cref="ResourceManagerType"/>.  This method obtains the <see cref="ResourceManager.BaseName"/> 
		/// and <see cref="ResourceManager.ResourceSet"/> information from the specified type, which must
		/// have a <see cref="Type.Namespace"/> and <see cref="MemberInfo.Name"/> that correctly corresponds
		/// to those of the binary resource."
		/// </summary>
		/// <param name="type">The <see cref="Type"/> object from which to infer the <see cref="ResourceManager.BaseName"/> and 
		///     <see cref="ResourceManager.ResourceSet"/> information.</param>
		/// <param name="resourceManager">The resultant new instance that was derived from the <see cref="ResourceManagerType"/>.
		///     It is a sub-class of <see cref="ResourceManager"/>.</param>
		/// <remarks>
		/// This method calls the constructor of the <see cref="ResourceManager"/> class
		/// <seealso cref="ResourceManager(Type)"/> that takes a Type object as an argument
		/// and thus requires that the <see cref="ResourceManagerType"/> class do the same.  Because this
		/// overrided method does not accept a binary resource name, you must ensure the <paramref name="type" />
		/// objects <see cref="MemberInfo.Name"/> and <see cref="Type.Namespace"/> information consistent with the
		/// naming conventions required by the <see cref="ResourceManager"/>.  For example:
		/// <quote>
		/// Given a <see cref="Type.Namespace"/> of global::Utilities.Internationalization.Intl and
		/// a <see cref="MemberInfo.Name"/> of Demographics, you should ensure that an embedded resource of
		/// Utilities.Internationalization.Intl.Demographics.resources are available from this Assembly.
		/// </quote>
		/// </remarks>
		public static void GetResourceManager(Type type, out ResourceManager resourceManager) {
            // The chosen type needs a public constructor that takes a single Type. A null type
            // gives no argument type to match a constructor on.
            resourceManager = (ResourceManager)Activator.CreateInstance(_resourceManagerType,
                new object[] { type });
		}

		/// <summary>
		/// Retrieves a <see cref="ResourceManager"/> for the sub-class specified in
		/// <see cref="ResourceManagerType"/>.  You should pass a <see cref="ResourceManager.BaseName"/> and 
		/// <see cref="ResourceManager.ResourceSet"/> that correctly corresponds to the binary resource object.
		/// </summary>
		/// <param name="baseName">The root name of the resource.  For example, the
		/// root name for the resource file named "MyResource.en-US.resources" could be "MyResource".</param>
		/// <param name="assembly">The main <see cref="Assembly"/> for the resources.</param>
		/// <param name="resourceManager">The resultant new instance that was derived from the <see cref="ResourceManagerType"/>.
		///     It is a sub-class of <see cref="ResourceManager"/>.</param>
		public static void GetResourceManager(string baseName, Assembly assembly, out ResourceManager resourceManager) {
            // This has the same fallback as the matching overload that returns its result directly.
            resourceManager = GetResourceManager(baseName, assembly);
		}

		/// <summary>
		/// Retrieves a <see cref="ResourceManager"/> for the sub-class specified in
		/// <see cref="ResourceManagerType"/>.
		/// </summary>
		/// <param name="baseName">The root name of the resource.  For example, the
		/// root name for the resource file named "MyResource.en-US.resources" could be "MyResource".</param>
		/// <param name="assembly">The main <see cref="Assembly"/> for the resources.</param>
		/// <param name="usingResourceSet">A class that is a <see cref="ResourceSet"/>.</param>
		/// <param name="resourceManager">The resultant new instance that was derived from the <see cref="ResourceManagerType"/>.
		///     It is a sub-class of <see cref="ResourceManager"/>.</param>
		public static void GetResourceManager(string baseName, Assembly assembly, Type usingResourceSet, out ResourceManager resourceManager) {
            // This needs a public (string, Assembly, Type) constructor. For ResourceManager
            // itself, usingResourceSet is expected to be a ResourceSet type.
            resourceManager = 
                (ResourceManager)Activator.CreateInstance(
                    _resourceManagerType,
                    new object[] { baseName, assembly, usingResourceSet });
		}

		/// <summary>
		/// Retrieves a <see cref="ResourceManager"/> for the sub-class specified in
		/// <see cref="ResourceManagerType"/>.  This method obtains the <see cref="ResourceManager.BaseName"/> 
		/// and <see cref="ResourceManager.ResourceSet"/> information from the specified type, which must
		/// have a <see cref="Type.Namespace"/> and <see cref="MemberInfo.Name"/> that correctly corresponds
		/// to those of the binary resource."
		/// </summary>
		/// <param name="type">The <see cref="Type"/> object from which to infer the <see cref="ResourceManager.BaseName"/> and 
		///     <see cref="ResourceManager.ResourceSet"/> information.</param>
		/// <remarks>
		/// This method calls the constructor of the <see cref="ResourceManager"/> class
		/// <seealso cref="ResourceManager(Type)"/> that takes a Type object as an argument
		/// and thus requires that the <see cref="ResourceManagerType"/> class do the same.  Because this
		/// overrided method does not accept a binary resource name, you must ensure the <paramref name="type" />
		/// objects <see cref="MemberInfo.Name"/> and <see cref="Type.Namespace"/> information consistent with the
		/// naming conventions required by the <see cref="ResourceManager"/>.  For example:
		/// <quote>
		/// Given a <see cref="Type.Namespace"/> of global::Utilities.Internationalization.Intl and
		/// a <see cref="MemberInfo.Name"/> of Demographics, you should ensure that an embedded resource of
		/// Utilities.Internationalization.Intl.Demographics.resources are available from this Assembly.
		/// </quote>
		/// </remarks>
		public static ResourceManager GetResourceManager(Type type) {
            // This works the same as the out overloads that take a Type. Exceptions from the
            // constructor arrive wrapped in a TargetInvocationException.
            return (ResourceManager)Activator.CreateInstance(_resourceManagerType,
                new object[] { type });
		}

		/// <summary>
		/// Retrieves a <see cref="ResourceManager"/> for the sub-class specified in
		/// <see cref="ResourceManagerType"/>.  You should pass a <see cref="ResourceManager.BaseName"/> and 
		/// <see cref="ResourceManager.ResourceSet"/> that correctly corresponds to the binary resource object.
		/// </summary>
		/// <param name="baseName">The root name of the resource.  For example, the
		/// root name for the resource file named "MyResource.en-US.resources" could be "MyResource".</param>
		/// <param name="assembly">The main <see cref="Assembly"/> for the resources.</param>
		public static ResourceManager GetResourceManager(string baseName, Assembly assembly) {
            try {
                // Activator.CreateInstance picks a public constructor by the runtime types of the
                // arguments. A null baseName or assembly gives no type to match on, which can make
                // the choice ambiguous or find no constructor at all.
                return (ResourceManager)Activator.CreateInstance(_resourceManagerType,
                    new object[] { baseName, assembly });
            }
            catch (MissingMethodException) {
                // This fallback runs only when the chosen type has no public (string, Assembly)
                // constructor. It then treats baseName as a full type name in the assembly and
                // uses the (Type) constructor instead. If no such type exists, GetType returns
                // null, so the constructor receives a null Type. A null assembly throws
                // NullReferenceException here rather than the original MissingMethodException.
                return (ResourceManager)Activator.CreateInstance(
                    _resourceManagerType,
                    new object[] { assembly.GetType(baseName) });
            }
		}

		/// <summary>
		/// Retrieves a <see cref="ResourceManager"/> for the sub-class specified in
		/// <see cref="ResourceManagerType"/>.
		/// </summary>
		/// <param name="baseName">The root name of the resource.  For example, the
		/// root name for the resource file named "MyResource.en-US.resources" could be "MyResource".</param>
		/// <param name="assembly">The main <see cref="Assembly"/> for the resources.</param>
		/// <param name="usingResourceSet">A class that is a <see cref="ResourceSet"/>.</param>
		public static ResourceManager GetResourceManager(string baseName, Assembly assembly, Type usingResourceSet) {
            // There is no fallback for a missing three-argument constructor, so
            // MissingMethodException reaches the caller.
            return (ResourceManager)Activator.CreateInstance(_resourceManagerType,
                new object[] { baseName, assembly, usingResourceSet });
		}
    }
}
