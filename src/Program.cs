/*
 * Starts the Windows Forms app only after each DLL named in the list has been extracted from the
 * executable's embedded resources into the EXE's folder and loaded. Each resource is first written
 * as a "new-" file, which replaces the DLL on disk when the assembly versions differ or when no
 * DLL is there yet, and is deleted otherwise.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using System.IO;
using System.Reflection;
using System.Collections.Generic;
#endregion

namespace Binning
{
	static class Program
	{
		public static string fastaExtension;
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Runs before Form1 is constructed, so the extracted libraries are already loaded when
			// the form starts.
			LoadEmbeddedAssemblies();
			Application.Run(new Form1());
		}

		static List<string> EmbeddedAssemblies = new List<string>() { "libMrDNA.dll" };
		private static void LoadEmbeddedAssemblies()
		{
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			AssemblyName assemblyName = AssemblyName.GetAssemblyName(Application.ExecutablePath);
			FileInfo appPath = new FileInfo(Application.ExecutablePath); // The all-important EXE file that started this process.
			foreach (string embeddedAssembly in EmbeddedAssemblies)
			{
				string fullFilePath = Path.Combine(appPath.Directory.FullName, embeddedAssembly);
				string newFilePath = Path.Combine(appPath.Directory.FullName, "new-" + embeddedAssembly);

				// Resource names are the EXE's assembly name, a dot, then the file name.
				string resourceName = assemblyName.Name + "." + embeddedAssembly;
				using (Stream stream = executingAssembly.GetManifestResourceStream(resourceName))
				{
					byte[] assemblyRawBytes = new byte[stream.Length];
					stream.Read(assemblyRawBytes, 0, assemblyRawBytes.Length);

					File.WriteAllBytes(newFilePath, assemblyRawBytes);
				}

				if (File.Exists(fullFilePath))
				{
					// If a version read or file operation throws, a message box shows it and the
					// code then loads whatever file is at fullFilePath.
					try
					{
						Version assemblyInDiskVersion = AssemblyName.GetAssemblyName(fullFilePath).Version;
						Version newAssemblyVersion = AssemblyName.GetAssemblyName(newFilePath).Version;
						// Any difference, older or newer, makes the embedded copy replace the one
						// on disk.
						if (assemblyInDiskVersion != newAssemblyVersion)
						{
							File.Delete(fullFilePath);
							File.Move(newFilePath, fullFilePath);
						}
						else
						{
							File.Delete(newFilePath);
						}
					}
					catch (SystemException ex) { MessageBox.Show(ex.Message); }
				}
				else
				{
					File.Move(newFilePath, fullFilePath);
				}

				Assembly.LoadFrom(fullFilePath);
			}
		}
	}
}
