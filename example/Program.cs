using System;
using ralvaNix;

Geopoint tower = new Geopoint();
tower.Name = "Tower";
tower.Latitude = 50.0;
tower.Longitude = 8.0;
tower.Altitude = 120;
tower.Orientation = -90;

// A second point 1000 metres due east of the tower, headed 45 degrees.
Geopoint hangar = tower.CreateNewGeoPoint("Hangar", 90, 1000, 45);

Console.Write(tower.AeroflyFS2_Object());
Console.Write(tower.PreparFS9_Object());
Console.Write(hangar.Prepar3DV4_Object());
Console.Write(hangar.Prepar3DV4_StartPositions());
