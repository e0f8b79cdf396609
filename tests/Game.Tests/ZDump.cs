using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
public class ZDump
{
	[Fact]
	public void Dump()
	{
		var tOut = new System.Text.StringBuilder();
		foreach (string tLevel in GameRun.Levels)
		{
			using (GameRun run = GameRun.StartLevel(tLevel))
			{
				Game g = run.main.game;
				tOut.AppendLine("== " + tLevel + " kills " + g.killsNeeded + " start " + g.level.startX + "," + g.level.startY);
				var tAll = g.idleObjectArray.Concat(g.objectArray).Distinct().ToList();
				foreach (GeneralObject o in tAll)
				{
					string n = o.GetType().Name;
					if (n == "EnemyStand" || n == "Crate" || n == "Checkpoint" || n=="RainGround"||n=="RainArea") continue;
					string s = n + " " + o.x + "," + o.y;
					foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						object v = f.GetValue(o);
						if (f.DeclaringType == typeof(GeneralObject) || f.DeclaringType == typeof(Enemy2) && f.Name != "entranceRect") continue;
						if (v is Rect r) s += " " + f.Name + "=R(" + r.x + "," + r.y + "," + r.width + "," + r.height + ")"; else if (v is int || v is float || v is bool || v is string) s += " " + f.Name + "=" + v;
						if (v is Trigger.Element[] es) foreach (var e in es) s += " [" + e.kind + " R(" + e.rect.x + "," + e.rect.y + "," + e.rect.width + "," + e.rect.height + ")]";
					}
					tOut.AppendLine(s);
				}
				Enemy2 b = (Enemy2)tAll.FirstOrDefault(o => o is Enemy2 && ((Enemy2)o).checkpointId >= 0);
				int tBefore = tAll.Count(o => o is EnemyStand && (b == null || o.x < b.entranceRect.x));
				tOut.AppendLine("enemies " + tAll.Count(o => o is EnemyStand) + " before bounty " + tBefore + (b == null ? " nobounty" : " entrance R(" + b.entranceRect.x+","+b.entranceRect.y+","+b.entranceRect.width+","+b.entranceRect.height+")"));
			}
		}
		File.WriteAllText("/tmp/dump16.txt", tOut.ToString());
	}
}
