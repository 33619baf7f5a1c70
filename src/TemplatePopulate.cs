/*
 * Derives from EnemyPopulate without adding or overriding anything.
 */
using UnityEngine;

public class TemplatePopulate : EnemyPopulate {


}
