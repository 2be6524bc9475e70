/*
 * One measurement of a device: its digital state DIDO, its analog value AIAO and when it was taken.
 */
using System;

namespace JYModel
{
    public class sys_EquipDataModel
    {
        public int ID;
        public int Equipid;
        public bool DIDO;
        public double AIAO;
        public DateTime CreateDate;
    }
}
