/*
 * Makes a fresh SQLite file from schema.sql, points DBHelp at it, then creates a user, a device
 * group and a device, stores one reading and prints what the library reads back.
 */
using System;
using System.Data;
using System.IO;
using JYDAL;
using JYDbUtility;
using JYModel;

string file = Path.Combine(Path.GetTempPath(), "jydal-example.db");
File.Delete(file);
// These static settings have to be in place before the schema runs, because that statement is the
// first to open a connection.
DBHelp.ConnStr = "Data Source=" + file;
DBHelp.ProviderType = DbProviderType.SQLite;
// The schema is read from the output folder and run as one non-query with no parameters.
new DBHelp().ExecuteNonQuery(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")), null);

// The first argument picks the action, and "0" creates. The message that comes back is printed as
// it is.
Console.WriteLine("user: " + new sys_UserServices().UserExec("0", new sys_UserModel { Name = "admin", UserPassword = "secret", IsEnabled = "1", Authority = 1 }));
foreach (sys_UserModel u in new sys_UserServices().GetModels(0))
    Console.WriteLine($"  #{u.ID} {u.Name} authority {u.Authority}");

Console.WriteLine("group: " + new sys_EquipGroupService().EquipGroupExec("0", new sys_EquipGroupModel { Name = "Pump station" }));
int groupId = new sys_EquipGroupService().GetModels(0)[0].ID;
// GroupID has to name an existing group, or EquipExec refuses the device.
Console.WriteLine("device: " + new sys_EquipServices().EquipExec("0", new sys_EquipModel { GroupID = groupId, Name = "Pump 1", Ip = "127.0.0.1", Ipport = 502, UNIT = "m3/h" }));
sys_EquipModel equip = new sys_EquipServices().GetEquipModels(groupId)[0];
Console.WriteLine($"  #{equip.ID} {equip.Name} in group {equip.GroupID}, unit {equip.UNIT}");

// Level 3 sends the reading to the hour, ten-minute, minute and raw history tables, but not to
// day, month or year.
Console.WriteLine("reading: " + new sys_EquipDataServices().InsertDataExec(3, new sys_EquipDataModel { Equipid = equip.ID, DIDO = true, AIAO = 12.5, CreateDate = DateTime.Now }));
// SQLite gives DIDO back as an integer, so it prints as 1 and not True.
foreach (DataRow r in new sys_EquipDataServices().DataLastExec("Equip", equip.ID).Tables[0].Rows)
    Console.WriteLine($"last reading: device {r["EquipID"]} DIDO {r["DIDO"]} AIAO {r["AIAO"]} at {r["CreateDate"]}");
