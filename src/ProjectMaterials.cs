using UnityEngine;

/// <summary>
/// Materials shared across the project: physic materials that tell walls and cars apart on contact,
/// and the placeholder skid and shine materials.
/// </summary>
public static class ProjectMaterials
{
    public static PhysicMaterial physicWalls = new PhysicMaterial { name = "Walls" };
    public static PhysicMaterial physicCar = new PhysicMaterial { name = "Car" };
    public static Material skids = new Material(Shader.Find("Particles/Multiply")) { name = "Skids" };
    public static Material spriteShine = new Material(Shader.Find("Sprites/Default")) { name = "SpriteShine" };
}
