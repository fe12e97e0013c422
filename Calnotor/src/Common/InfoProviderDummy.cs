/*
 * Implements the info message provider with every member left empty, so showing messages, setting
 * progress, stepping and disposing do nothing. It can be passed wherever a provider is required
 * and called in any order or repeatedly.
 */
using System;

namespace Calnotor.Common
{
	/// <summary>
	/// A dummy info provider that can be used when no info is needed.
	/// </summary>
	public class InfoProviderDummy : IInfoMessageProvider
	{
		/// <summary>
		/// Holds nothing to release, so it may be disposed repeatedly or not at all.
		/// </summary>
		public void Dispose()
		{			
		}

		public void ProgressBarMaxValue(int maxValue)
		{			
		}

		public void ShowInfo(bool withProgressBar, int pendingTime)
		{			
		}

		public void ShowInfo(object parentForm, bool withProgressBar, int pendingTime)
		{			
		}

		public void ShowInfo(string action, string task, bool withProgressBar, int pendingTime)
		{			
		}

		public void ShowInfo(Enum action, Enum task, bool withProgressBar, int pendingTime)
		{			
		}

		public void ShowInfo(object parentForm, string action, string task, bool withProgressBar, int pendingTime)
		{			
		}

		public void ShowInfo(object parentForm, Enum action, Enum task, bool withProgressBar, int pendingTime)
		{			
		}

		public void Action(string action)
		{			
		}

		public void Action(Enum action)
		{			
		}

		public void Action(Enum action, params object[] args)
		{			
		}

		public void Task(string task)
		{			
		}

		public void Task(Enum task)
		{			
		}

		public void Task(Enum task, params object[] args)
		{			
		}

		public void Step()
		{			
		}

		public void Step(int stepCount)
		{
		}
	}
}
