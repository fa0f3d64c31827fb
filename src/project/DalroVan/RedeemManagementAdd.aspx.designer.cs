public partial class RedeemManagementAdd
{
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.DropDownList ddlProductLevel;
    protected global::System.Web.UI.UpdatePanel UpdatePanel5;
    protected global::System.Web.UI.WebControls.DropDownList ddlProGroup;
    protected global::System.Web.UI.UpdatePanel UpdatePanel6;
    protected global::System.Web.UI.WebControls.DropDownList ddlProDept;
    protected global::System.Web.UI.UpdatePanel UpdatePanel7;
    protected global::System.Web.UI.UpdateProgress PageUpdateProgress;
    protected global::System.Web.UI.UpdateProgress UpdateProgress1;
    protected global::System.Web.UI.UpdateProgress UpdateProgress2;
    protected global::System.Web.UI.WebControls.Button bntOk;
    protected global::System.Web.UI.UpdatePanel update2;
    protected global::System.Web.UI.WebControls.LinkButton LinkButtonSelectPro;
    protected global::System.Web.UI.WebControls.LinkButton LinkButtonClearPro;
    protected global::System.Web.UI.UpdatePanel UpdatePanel4;
    protected global::System.Web.UI.WebControls.GridView GvProduct;
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;
    protected global::System.Web.UI.WebControls.DropDownList DdlDescCoupon;
    protected global::System.Web.UI.UpdatePanel UpdatePanel3;
    protected global::System.Web.UI.WebControls.Button bntCoupon;
}
