// Plays level 2 as a player would, from the truck's parking to the success panel.
using System;
using UnityEngine;

Level level = new Level(2);
CraneButton crane = level.crane.GetComponent<CraneButton>();
// The truck starts drivable, so one second of throttle moves it about 5 units along +z.
level.Drive(1);
Console.WriteLine($"the truck drives to {level.truck.transform.position}");
level.Enter(level.truck, level.truckparking);
level.Run(2.1f);
// The crane's CarController is looked up through CraneButton, which searches the same object.
Console.WriteLine($"the truck is parked at {level.truck.transform.position}; the crane is drivable: {crane.GetComponent<CarController>().enabled}");
level.Round();
Console.WriteLine($"picked: {!crane.Wallhide[0].activeSelf}; dropped: {crane.WallShow[0].activeSelf}");
// Waits out the time after the last drop before reading the panel.
level.Run(5.1f);
Console.WriteLine($"success panel shown: {level.mainCamera.GetComponent<GameDialogs>().successPanel.activeSelf}; the truck is drivable: {level.truck.GetComponent<CarController>().enabled}");
