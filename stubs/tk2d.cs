// Stand-in for 2D Toolkit (tk2d), which cannot be had here: only the members the game calls. Sprites are named
// entries of a collection with a size (no texture); a button answers the pointer through its own collider.
using UnityEngine;

public class tk2dSpriteDefinition {
	public string name;
	public Vector3 size;

	public tk2dSpriteDefinition(string name, Vector3 size) {
		this.name = name;
		this.size = size;
	}
}

public class tk2dSpriteCollectionData {
	public string spriteCollectionName;
	public tk2dSpriteDefinition[] spriteDefinitions;

	public tk2dSpriteCollectionData(string name, params tk2dSpriteDefinition[] definitions) {
		spriteCollectionName = name;
		spriteDefinitions = definitions;
	}

	public int GetSpriteIdByName(string name) {
		for (int i = 0; i < spriteDefinitions.Length; i++) {
			if (spriteDefinitions[i].name == name) {
				return i;
			}
		}
		return -1;
	}
}

public class tk2dBaseSprite : MonoBehaviour {
	public tk2dSpriteCollectionData Collection;
	public int spriteId;
	public Color color = Color.white;
	public int SortingOrder;

	public tk2dSpriteDefinition CurrentSprite {
		get { return Collection.spriteDefinitions[spriteId]; }
	}

	public bool SetSprite(string spriteName) {
		int id = Collection.GetSpriteIdByName(spriteName);
		if (id < 0) {
			Debug.LogError("SetSprite - Sprite not found in collection: " + spriteName);
			return false;
		}
		spriteId = id;
		return true;
	}

	public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName) {
		Collection = newCollection;
		return SetSprite(spriteName);
	}
}

public class tk2dSprite : tk2dBaseSprite {
	// Sizes the MeshCollider to the current sprite.
	public void refleshMeshCollider() {
		GetComponent<MeshCollider>().size = CurrentSprite.size;
	}
}

public class tk2dSlicedSprite : tk2dBaseSprite {}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public bool Playing;

	public void Play() {
		Playing = true;
	}
}

// Pointer down over its collider raises ButtonDownEvent; the release raises ButtonUpEvent and, when over the
// button, sends messageName to targetObject. A disabled button does nothing.
public class tk2dButton : MonoBehaviour {
	public GameObject targetObject;
	public string messageName = "";
	bool pressed;

	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;

	void Update() {
		if (Input.GetMouseButtonDown(0) && isUnderPointer()) {
			pressed = true;
			if (ButtonDownEvent != null) {
				ButtonDownEvent(this);
			}
		}
		if (pressed && Input.GetMouseButtonUp(0)) {
			pressed = false;
			if (ButtonUpEvent != null) {
				ButtonUpEvent(this);
			}
			if (isUnderPointer() && targetObject != null && messageName != "") {
				targetObject.SendMessage(messageName);
			}
		}
	}

	bool isUnderPointer() {
		RaycastHit hit;
		return Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject == gameObject;
	}
}
