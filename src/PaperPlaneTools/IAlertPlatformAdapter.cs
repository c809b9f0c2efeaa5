/*
 * Contract for showing and dismissing an Alert, with a dismiss callback and named string events.
 */
using System;
using UnityEngine;

namespace PaperPlaneTools
{
	public interface IAlertPlatformAdapter
	{
		void SetOnDismiss(Action action);

		void Show(Alert alert);

		void Dismiss();

		void HandleEvent(string name, string value);
	}
}
