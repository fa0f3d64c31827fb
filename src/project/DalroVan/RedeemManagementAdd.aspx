<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RedeemManagementAdd.aspx.cs" Inherits="RedeemManagementAdd" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>กำหนดสินค้า / Coupon ของการแลกแต้ม</title>
    <script type="text/javascript">
        function ShowDiv(id, show) { document.getElementById(id).style.display = show ? "" : "none"; }
        function ShowTypeProduct() { ShowDiv("divProduct", true); ShowDiv("divCoupon", false); }
        function ShowTypeCoupon() { ShowDiv("divProduct", false); ShowDiv("divCoupon", true); }
        function ShowTypeshow() { ShowDiv("divProductList", true); }
        function ShowTypeHiden() { ShowDiv("divProductList", false); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <input type="radio" name="ckRdoPromo" value="1" disabled="disabled" /> สินค้า
        <input type="radio" name="ckRdoPromo" value="2" disabled="disabled" /> Coupon / Voucher

        <div id="divProduct" style="display:none">
            <asp:Label ID="Label1" runat="server" Text="หมวดคลัง / กลุ่มสินค้า / หมวดสินค้า" />
            <asp:UpdatePanel ID="UpdatePanel5" runat="server"><ContentTemplate>
                <asp:DropDownList ID="ddlProductLevel" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProductLevel_SelectedIndexChanged" />
            </ContentTemplate></asp:UpdatePanel>
            <asp:UpdatePanel ID="UpdatePanel6" runat="server"><ContentTemplate>
                <asp:DropDownList ID="ddlProGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProGroup_SelectedIndexChanged" />
            </ContentTemplate></asp:UpdatePanel>
            <asp:UpdatePanel ID="UpdatePanel7" runat="server"><ContentTemplate>
                <asp:DropDownList ID="ddlProDept" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProDept_SelectedIndexChanged" />
            </ContentTemplate></asp:UpdatePanel>
            <asp:UpdateProgress ID="PageUpdateProgress" runat="server"><ProgressTemplate>กำลังโหลด...</ProgressTemplate></asp:UpdateProgress>

            <div id="divProductList" style="display:none">
                <asp:UpdateProgress ID="UpdateProgress1" runat="server" AssociatedUpdatePanelID="update2"><ProgressTemplate>กำลังบันทึก...</ProgressTemplate></asp:UpdateProgress>
                <asp:UpdatePanel ID="update2" runat="server"><ContentTemplate>
                    <asp:Button ID="bntOk" runat="server" Text="บันทึก" OnClick="bntOk_Click" />
                </ContentTemplate></asp:UpdatePanel>
                <asp:UpdateProgress ID="UpdateProgress2" runat="server" AssociatedUpdatePanelID="UpdatePanel4"><ProgressTemplate>กำลังโหลด...</ProgressTemplate></asp:UpdateProgress>
                <asp:UpdatePanel ID="UpdatePanel4" runat="server"><ContentTemplate>
                    <asp:LinkButton ID="LinkButtonSelectPro" runat="server" Text="เลือกทั้งหมด" OnClick="LinkButtonSelectPro_Click" />
                    <asp:LinkButton ID="LinkButtonClearPro" runat="server" Text="ยกเลิกทั้งหมด" OnClick="LinkButtonClearPro_Click" />
                </ContentTemplate></asp:UpdatePanel>
                <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
                    <asp:GridView ID="GvProduct" runat="server" AutoGenerateColumns="false" OnRowDataBound="GvProduct_RowDataBound">
                        <Columns>
                            <asp:TemplateField><ItemTemplate><asp:CheckBox ID="ckID" runat="server" /></ItemTemplate></asp:TemplateField>
                            <asp:BoundField DataField="ProductID" HeaderText="รหัสสินค้า" />
                            <asp:BoundField DataField="ProductName" HeaderText="ชื่อสินค้า" />
                        </Columns>
                    </asp:GridView>
                </ContentTemplate></asp:UpdatePanel>
            </div>
        </div>

        <div id="divCoupon" style="display:none">
            <asp:UpdatePanel ID="UpdatePanel3" runat="server"><ContentTemplate>
                <asp:DropDownList ID="DdlDescCoupon" runat="server" />
            </ContentTemplate></asp:UpdatePanel>
            <asp:Button ID="bntCoupon" runat="server" Text="บันทึก" OnClick="bntOkCoupon_Click" />
        </div>
    </form>
    <script type="text/javascript"><%= scpRadio %><%= script %></script>
</body>
</html>
