using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    public enum P0Orientation
    {
        vPresetInPart4,
    }
}
