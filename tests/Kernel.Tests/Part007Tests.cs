using System;
using BeldeRen;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.P0GeneralModel;
using Xunit;
using Xunit.Abstractions;

namespace Kernel.Tests
{
    public class Part007Tests
    {
        private readonly ITestOutputHelper m_Out;

        public Part007Tests(ITestOutputHelper pOut)
        {
            m_Out = pOut;
        }

        // A detached house through the data model: one heated residential zone with its envelope.
        private static DIN18599Building House(KernelNavigator2018 pKernel, float pWallU)
        {
            DIN18599Building b = pKernel.NewBuilding("EFH", "Einfamilienhaus");
            P10UserProfile p = new P10UserProfile { strObjectID = "Residential", strName = "Wohnen" };
            p.fd_nutz_a = 365; p.ft_nutz_d = 24; p.fd_op_a = 365; p.ft_h_op_d = 17; p.ft_v_op_d = 24;
            p.ftheta_i_h_setpoint = 20; p.ftheta_i_h_min = 20; p.ftheta_i_c_setpoint = 25; p.fdelta_theta_i_NA = 4;
            p.fq_I_p = 45; p.fq_w_b = 12; p.fn_nutz = 0.5f;
            b.AddUserProfile(p);
            P0Zone z = new P0Zone { strObjectID = "Z1", strName = "Wohnen", Building = b };
            z.BoundaryCondition.strUserProfileID = p.strObjectID;
            z.Geometry.fA_NGF = 150; z.Geometry.fV_design = 375; z.Geometry.fh_G = 2.5f; z.Geometry.sn_G = 2; z.Geometry.fV_e = 560;
            z.enumConditioningByStaticSystems = 1;
            b.Zones[z.strObjectID] = z;
            AddElement(z, "AW_S", 45, pWallU, P0Enums.Orientations.south, 90, P2Enums.AdjacentTo.Outside);
            AddElement(z, "AW_N", 45, pWallU, P0Enums.Orientations.north, 90, P2Enums.AdjacentTo.Outside);
            AddElement(z, "DA", 95, 0.2f, P0Enums.Orientations.south, 45, P2Enums.AdjacentTo.Outside);
            AddElement(z, "BO", 80, 0.35f, P0Enums.Orientations.horizontal, 0, P2Enums.AdjacentTo.Ground);
            return b;
        }

        private static P0ConstructionElement AddElement(P0Zone z, string pID, float pA, float pU, P0Enums.Orientations pOrientation, float pIncline, P2Enums.AdjacentTo pAdjacent)
        {
            P0ConstructionElement ce = new P0ConstructionElement { strObjectID = pID, strName = pID, fA = pA, fU_design = pU };
            ce.strAdjacentZoneID1 = z.strObjectID;
            ce.enumAdjacentTo = (short)pAdjacent;
            ce.enumOrientation = (short)pOrientation;
            ce.fIncline = pIncline;
            ce.enumIncline = pIncline >= 90 ? 4 : pIncline >= 45 ? 2 : 0;
            if (pAdjacent == P2Enums.AdjacentTo.Ground)
            {
                ce.DIN13370Ground.fP = 36;
                ce.DIN13370Ground.fw = 0.3f;
            }
            z.ConstructionElements[ce.strObjectID] = ce;
            return ce;
        }

        [Fact]
        public void Explore()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = House(k, 0.28f);
            short r = k.CalculateForDIN18599Ver2018(b);
            EventHandling e = k.GetEventHandling();
            m_Out.WriteLine("result " + r + " errors " + e.sNumErrors + " warnings " + e.sNumWarnings);
            for (short i = 0; i < e.sNumErrors + e.sNumWarnings; i++)
            {
                DIN18599Event ev = e.GetEvent(i);
                m_Out.WriteLine((ev.bIsError ? "E " : "W ") + ev.iCode + " " + ev.strResourceID + " " + ev.strObjectID + " " + ev.strDetail);
            }
        }
    }
}
