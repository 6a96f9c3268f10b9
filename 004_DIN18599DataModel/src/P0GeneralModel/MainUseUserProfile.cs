using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class MainUseUserProfile
    {
        public float fd_nutz_a { get; set; }
        public float fd_op_a { get; set; }
        public float ft_day { get; set; }
        public float ft_h_op_d { get; set; }
        public float ft_night { get; set; }
        public float ft_nutz_d { get; set; }
        public float ft_v_op_d { get; set; }
    }
}
