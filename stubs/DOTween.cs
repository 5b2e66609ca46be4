// Stand-in for DOTween (DG.Tweening), which cannot be had here: only the members the game calls. Tweens advance
// each frame by Time.deltaTime from an updater object, as DOTween's own; eases are linear.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {

	public delegate void TweenCallback();

	public enum RotateMode { Fast, FastBeyond360 }

	public enum LoopType { Restart, Yoyo }

	public enum Ease { OutQuad, OutCirc }

	public class Tweener {
		internal object target;
		internal Action<float> apply;
		internal float duration;
		float elapsed;
		int loops = 1;
		int loopsDone;
		LoopType loopType;
		bool backwards;
		TweenCallback onComplete;
		TweenCallback onStepComplete;

		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
		public Tweener OnStepComplete(TweenCallback action) { onStepComplete = action; return this; }
		public Tweener SetEase(Ease ease) { return this; }

		// -1 loops until killed.
		public Tweener SetLoops(int loops, LoopType loopType = LoopType.Restart) {
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}

		internal void update(float deltaTime) {
			elapsed += deltaTime;
			while (elapsed >= duration) {
				apply(backwards ? 0 : 1);
				loopsDone++;
				if (onStepComplete != null) {
					onStepComplete();
				}
				if (loops != -1 && loopsDone >= loops) {
					DOTween.tweens.Remove(this);
					if (onComplete != null) {
						onComplete();
					}
					return;
				}
				if (duration <= 0) {
					return;
				}
				elapsed -= duration;
				if (loopType == LoopType.Yoyo) {
					backwards = !backwards;
				}
			}
			float t = elapsed / duration;
			apply(backwards ? 1 - t : t);
		}

		internal void complete() {
			DOTween.tweens.Remove(this);
			apply(1);
			if (onComplete != null) {
				onComplete();
			}
		}
	}

	public static class DOTween {
		internal static List<Tweener> tweens = new List<Tweener>();
		static GameObject updater;

		internal static Tweener add(object target, float duration, Action<float> apply) {
			if (updater == null) {
				updater = new GameObject("[DOTween]");
				updater.AddComponent<DOTweenComponent>();
				UnityEngine.Object.DontDestroyOnLoad(updater);
			}
			Tweener t = new Tweener();
			t.target = target;
			t.duration = duration;
			t.apply = apply;
			tweens.Add(t);
			return t;
		}

		// With complete, each tween goes to its end and its OnComplete runs before it is killed.
		public static int Kill(object target, bool complete = false) {
			List<Tweener> killed = tweens.FindAll(t => t.target == target);
			foreach (Tweener t in killed) {
				if (complete && tweens.Contains(t)) {
					t.complete();
				} else {
					tweens.Remove(t);
				}
			}
			return killed.Count;
		}

		public static bool IsTweening(object target) {
			return tweens.Exists(t => t.target == target);
		}

		internal static void update() {
			foreach (Tweener t in tweens.ToArray()) {
				if (!tweens.Contains(t)) {
					continue;
				}
				UnityEngine.Object o = t.target as UnityEngine.Object;
				if (o == null) {
					tweens.Remove(t);
					continue;
				}
				try {
					t.update(Time.deltaTime);
				} catch (Exception e) {
					tweens.Remove(t);
					Console.WriteLine("error: " + e);
				}
			}
		}
	}

	public class DOTweenComponent : MonoBehaviour {
		void Update() {
			DOTween.update();
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) {
			Vector3 from = target.localPosition;
			return DOTween.add(target, duration, t => target.localPosition = Vector3.Lerp(from, endValue, t));
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) {
			float from = target.localPosition.x;
			return DOTween.add(target, duration, t => { Vector3 p = target.localPosition; p.x = from + (endValue - from) * t; target.localPosition = p; });
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) {
			float from = target.localPosition.y;
			return DOTween.add(target, duration, t => { Vector3 p = target.localPosition; p.y = from + (endValue - from) * t; target.localPosition = p; });
		}

		public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration) {
			float from = target.localPosition.z;
			return DOTween.add(target, duration, t => { Vector3 p = target.localPosition; p.z = from + (endValue - from) * t; target.localPosition = p; });
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
			Vector3 from = target.localScale;
			return DOTween.add(target, duration, t => target.localScale = Vector3.Lerp(from, endValue, t));
		}

		// Fast takes the shortest way to the angles; FastBeyond360 goes all the way to the values given.
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
			Vector3 from = target.eulerAngles;
			Vector3 by = endValue - from;
			if (mode == RotateMode.Fast) {
				by = new Vector3(shortest(by.x), shortest(by.y), shortest(by.z));
			}
			return DOTween.add(target, duration, t => target.eulerAngles = from + by * t);
		}

		/// <summary>
		/// Elasticity is ignored in this stub, whereas DOTween uses it to set how far the punch
		/// swings back past the start. Here the offset is punch × sin(t·vibrato·π) × (1 − t), which
		/// fades to zero at t = 1.
		/// </summary>
		public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) {
			Vector3 from = target.localEulerAngles;
			return DOTween.add(target, duration, t => target.localEulerAngles = from + punch * ((float)Math.Sin(t * vibrato * Math.PI) * (1 - t)));
		}

		public static int DOKill(this Transform target, bool complete = false) {
			return DOTween.Kill(target, complete);
		}

		static float shortest(float deg) {
			deg %= 360;
			if (deg > 180) {
				deg -= 360;
			} else if (deg < -180) {
				deg += 360;
			}
			return deg;
		}
	}
}
