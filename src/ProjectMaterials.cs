// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ProjectMaterials
{
    public static PhysicMaterial physicWalls;
    public static PhysicMaterial physicCar;
    public static Material skids;
    public static Material spriteShine;
}
