using System;

namespace Siemens.Automation.PMC.PowerConfig.Helpers
{
	/// <summary>
	/// The program's command line: [project file] [-NoLayout] [-Phase:IEC|UL]
	/// [-OpenProject:true|false] [-Tpf:file]. An option starts with '-' or '/' and is known by
	/// its name (any case); every other argument names the project to open.
	/// </summary>
	internal class CommandLinePowerConfig
	{
		private string m_PhaseIdentifier;

		internal string Project { get; private set; }

		internal bool IsNoLayout { get; private set; }

		internal bool? OpenProject { get; private set; }

		internal bool IsOpenProject => OpenProject.HasValue;

		internal string Tpf { get; private set; }

		internal bool IsTpfMode => !string.IsNullOrEmpty(Tpf);

		internal bool IsPhaseIdentifier => GetPhaseIdentifier() != null;

		internal PhaseIdentifierType GetPhaseIdentifierType()
		{
			return GetPhaseIdentifier() ?? PhaseIdentifierType.IEC;
		}

		internal void Parse(string[] args)
		{
			foreach (string arg in args)
			{
				string name;
				string value;
				if (!TrySplitOption(arg, out name, out value))
				{
					Project = arg;
					continue;
				}

				switch (name.ToLowerInvariant())
				{
					case "nolayout":
						IsNoLayout = true;
						break;
					case "phase":
						m_PhaseIdentifier = value;
						break;
					case "openproject":
						bool open;
						OpenProject = bool.TryParse(value, out open) ? open : (bool?)null;
						break;
					case "tpf":
						Tpf = value;
						break;
				}
			}
		}

		private static bool TrySplitOption(string arg, out string name, out string value)
		{
			name = null;
			value = null;
			if (string.IsNullOrEmpty(arg) || (arg[0] != '-' && arg[0] != '/'))
			{
				return false;
			}

			string option = arg.Substring(1);
			int colon = option.IndexOf(':');
			name = colon < 0 ? option : option.Substring(0, colon);
			value = colon < 0 ? "" : option.Substring(colon + 1);
			switch (name.ToLowerInvariant())
			{
				case "nolayout":
				case "phase":
				case "openproject":
				case "tpf":
					return true;
				default:
					// A path such as /home/user/x.pcfg is no option.
					return false;
			}
		}

		private PhaseIdentifierType? GetPhaseIdentifier()
		{
			PhaseIdentifierType phaseIdentifierType;
			if (!string.IsNullOrEmpty(m_PhaseIdentifier) && Enum.TryParse(m_PhaseIdentifier, true, out phaseIdentifierType))
			{
				return phaseIdentifierType;
			}
			return null;
		}
	}
}
