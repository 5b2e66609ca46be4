// Stand-in for Vectrosity, which cannot be had here: only the members the game calls. A line keeps its points,
// their colours, its draw range and its vectorObject; Draw marks the range drawn (there is no renderer).
using UnityEngine;

namespace Vectrosity {

	public enum LineType { Continuous }

	public enum Joins { Fill }

	public class VectorLine {
		public Vector3[] points3;
		public Color[] colors;
		// Which points a Draw has drawn so far.
		public bool[] drawn;
		public GameObject vectorObject;
		public int minDrawIndex;
		public int maxDrawIndex;
		public int sortingOrder;
		public bool smoothColor;

		public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType, Joins joins) {
			points3 = points;
			colors = new Color[points.Length];
			drawn = new bool[points.Length];
			maxDrawIndex = points.Length - 1;
			vectorObject = new GameObject(name);
			SetColor(Color.white);
		}

		public static void SetCamera(Camera camera, bool useOrthographic) {}

		public static void SetVectorCamDepth(int depth) {}

		public void SetColor(Color color) {
			SetColor(color, 0, colors.Length - 1);
		}

		public void SetColor(Color color, int startIndex, int endIndex) {
			for (int i = startIndex < 0 ? 0 : startIndex; i <= endIndex && i < colors.Length; i++) {
				colors[i] = color;
			}
		}

		// A negative minDrawIndex counts as 0.
		public void Draw() {
			for (int i = minDrawIndex < 0 ? 0 : minDrawIndex; i <= maxDrawIndex && i < drawn.Length; i++) {
				drawn[i] = true;
			}
		}

		public static void Destroy(ref VectorLine line) {
			Object.Destroy(line.vectorObject);
			line = null;
		}
	}
}
