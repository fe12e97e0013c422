using System;

namespace Calnotor.Common
{
	/// <summary>
	/// Shows the progress of a longer operation: an action, its current task and a progress bar.
	/// </summary>
	public interface IInfoMessageProvider : IDisposable
	{
		void ProgressBarMaxValue(int maxValue);
		void ShowInfo(bool withProgressBar, int pendingTime);
		void ShowInfo(object parentForm, bool withProgressBar, int pendingTime);
		void ShowInfo(string action, string task, bool withProgressBar, int pendingTime);
		void ShowInfo(Enum action, Enum task, bool withProgressBar, int pendingTime);
		void ShowInfo(object parentForm, string action, string task, bool withProgressBar, int pendingTime);
		void ShowInfo(object parentForm, Enum action, Enum task, bool withProgressBar, int pendingTime);
		void Action(string action);
		void Action(Enum action);
		void Action(Enum action, params object[] args);
		void Task(string task);
		void Task(Enum task);
		void Task(Enum task, params object[] args);
		void Step();
		void Step(int stepCount);
	}
}
