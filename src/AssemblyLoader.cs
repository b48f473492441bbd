using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace BravaRex.Designers
{
  /// <summary>
  /// Handles custom dll resolution.
  /// </summary>
  internal sealed class AssemblyLoader
  {
    /// <summary>
    /// Name of the regex group holding the assembly short name.
    /// </summary>
    private const string NamedGroupName = "name";

    /// <summary>
    /// Extension of the embedded dll resources.
    /// </summary>
    private const string DLL = ".dll";

    /// <summary>
    /// Creates a new instance of the <see cref="AssemblyLoader"/> class.
    /// </summary>
    private AssemblyLoader()
    {
    }

    /// <summary>
    /// Resolves dlls that sit in embedded resources.
    /// </summary>
    /// <param name="sender">An object that executed AssemblyResolve event.</param>
    /// <param name="args">The event arguments containing the name and short name of the assembly.</param>
    /// <returns>An <see cref="Assembly"/> object if it was successfully loaded or null otherwise.</returns>
    private static Assembly domain_AssemblyResolve(object sender, ResolveEventArgs args)
    {
      // Any failure while resolving is swallowed and reported as null, so the runtime falls back
      // to its normal failure path instead of an exception escaping the resolve event.
      try
      {
        return GetAssemblyFromResources(args.Name);
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Gets an assembly from the embedded resources.
    /// </summary>
    /// <param name="name">The assembly name reference.</param>
    /// <returns>An exact <see cref="Assembly"/> instance.</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static Assembly GetAssemblyFromResources(String name)
    {
      // Regex for getting assembly name from string
      Match nameMatch = assemblyNameRegex.Match(name);

      // Only the short name before the first comma is used, so version, culture and public key
      // token are ignored when matching.
      if (!nameMatch.Groups[NamedGroupName].Success)
      {
        return null;
      }

      // Gets the resource result by checking whether any of the embedded dlls has the same name as the requested one
      string res = Assembly.GetExecutingAssembly().GetManifestResourceNames().FirstOrDefault(n => n == typeof(AssemblyLoader).Namespace + "." + nameMatch.Groups[NamedGroupName].Value + DLL);
      if (String.IsNullOrEmpty(res))
        return null;

      // Load cached assembly
      Assembly asm;
      // The cache is keyed by resource name, so repeated requests return the same Assembly instead
      // of loading the bytes a second time.
      if (loadedAssemblies.TryGetValue(res, out asm))
        return asm;

      // Load new assembly
      using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(res))
      {
        if (s == null)
          return null;

        byte[] data = new byte[s.Length];
        // A single Read call is relied on to fill the whole buffer of s.Length bytes.
        s.Read(data, 0, data.Length);

        Assembly newAssembly = Assembly.Load(data);

        // The method is synchronized, so concurrent resolves share one copy of each assembly.
        loadedAssemblies[res] = newAssembly;

        return newAssembly;
      }
    }

    /// <summary>
    /// Registers the AppDomain.AssemblyResolve handler if not registered yet.
    /// </summary>
    public static void Register()
    {
      // The flag keeps the handler from being attached twice; it is not guarded against concurrent
      // calls.
      if (!registered)
      {
        AppDomain.CurrentDomain.AssemblyResolve += domain_AssemblyResolve;
        registered = true;
      }
    }

    /// <summary>
    /// Whether assembly resolution has been registered at current <see cref="AppDomain.CurrentDomain"/>.
    /// </summary>
    private static bool registered = false;

    /// <summary>
    /// Regular expression object used for fast assemblies names resolution.
    /// </summary>
    private static Regex assemblyNameRegex = new Regex(
      @"^(?<" + NamedGroupName + @">[^\s,]+)(,|$)",
      RegexOptions.Compiled);

    /// <summary>
    /// Dictionary of loaded assemblies.
    /// </summary>
    private static Dictionary<String, Assembly> loadedAssemblies =
      new Dictionary<String, Assembly>();
  }
}
