using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The app's statics and the engine's objects are shared by the whole process: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the app as the start does, from the scene of example/, on a fresh engine and fresh statics,
/// and keeps what it logs.
/// </summary>
public static class App
{
	public static StringWriter log = new StringWriter();

	/// <summary>
	/// A new user has no saved settings; otherwise the settings of the previous start stay.
	/// </summary>
	public static void Start(bool newUser = true, float seconds = 8f)
	{
		ResetStatics();
		PlayerLoop.Reset();
		if (newUser)
		{
			PlayerPrefs.path = Path.GetTempFileName();
		}
		log = new StringWriter();
		Console.SetOut(log);
		Scene.Build().SetActive(true);
		PlayerLoop.Run(seconds);
	}

	public static bool Logged(string text)
	{
		return log.ToString().Contains(text);
	}

	/// <summary>
	/// Puts every static field of the app and the plug-ins back as a new process has it (the engine
	/// forgets its own in PlayerLoop.Reset).
	/// </summary>
	internal static void ResetStatics()
	{
		foreach (Type type in typeof(GalaxyManager).Assembly.GetTypes().Concat(typeof(NativeAds).Assembly.GetTypes()))
		{
			if (type.Namespace == "UnityEngine" || type.ContainsGenericParameters)
			{
				continue;
			}
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!field.IsLiteral && !field.IsInitOnly)
				{
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
				}
			}
			if (type.TypeInitializer != null)
			{
				// Reflection does not run a type initializer a second time; a call through its
				// address does.
				unsafe
				{
					((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
				}
			}
		}
	}
}
