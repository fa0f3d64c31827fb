<%-- Stand-in for the wider back office's login and redeem list, which are not part of this project:
     it puts StaffID, RedeemID, typeRedeem and, when given, CouponID into the session and opens RedeemManagementAdd.aspx. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["RedeemID"] == null) return;
        Session["StaffID"] = Request.QueryString["StaffID"];
        Session["RedeemID"] = Request.QueryString["RedeemID"];
        Session["typeRedeem"] = Request.QueryString["typeRedeem"];
        if (String.IsNullOrEmpty(Request.QueryString["CouponID"])) Session.Remove("CouponID");
        else Session["CouponID"] = Request.QueryString["CouponID"];
        Response.Redirect("RedeemManagementAdd.aspx");
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>RedeemManagement (stand-in)</title></head>
<body>
    <form method="get" action="RedeemManagement.aspx">
        StaffID <input name="StaffID" />
        RedeemID <input name="RedeemID" />
        typeRedeem <select name="typeRedeem"><option value="1">1 - สินค้า</option><option value="2">2 - Coupon / Voucher</option></select>
        CouponID <input name="CouponID" />
        <input type="submit" value="เปิด" />
    </form>
</body>
</html>
