using UnityEngine;
using DD_UI;
using MovementEffects;
using MovementEffects.Extensions;
using DG.Tweening;

namespace TalroDor
{
		public enum VSTab
		{
		Welcome=0,
	}
}
