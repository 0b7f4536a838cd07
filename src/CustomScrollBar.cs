/*
 * Declares an empty OnMove(UIPanel) handler and holds no state.
 */
using UnityEngine;

public class CustomScrollBar : MonoBehaviour
{
	void OnMove(UIPanel panel) {
	}
}
