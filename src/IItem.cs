/*
 * Contract for a pickup object whose TakeItem handles its collection.
 */
using UnityEngine;

public interface IItem{

	void TakeItem();

}
