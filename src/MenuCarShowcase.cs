// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuCarShowcase
{
    public void ShowCar(CarModel model) { throw new System.NotImplementedException(); }
    public void SetColor(Color color) { throw new System.NotImplementedException(); }
    public void SetDecalColor(Color color) { throw new System.NotImplementedException(); }
    public void SetDecal(Texture decal) { throw new System.NotImplementedException(); }
    public void ToggleShowcaseMode(bool enable, float time, bool newCar) { throw new System.NotImplementedException(); }
    public void Show() { throw new System.NotImplementedException(); }
    public void Hide() { throw new System.NotImplementedException(); }
}
