/*
 * A separate component type that adds nothing to BloodController.
 */
using UnityEngine;

public class ExplodeController : BloodController {

}
