/*
 * Declares VSTab in TalroDor with a single member, Welcome, equal to zero.
 */
using UnityEngine;
using MovementEffects;
using DG.Tweening;

namespace TalroDor
{
		public enum VSTab
		{
		Welcome=0,
	}
}
