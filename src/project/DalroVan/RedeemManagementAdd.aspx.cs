/*
 * Lets a user attach either products or one coupon/voucher type to the redeem-point setting whose
 * ID is in Session["RedeemID"]. On the product path, the level, group and department dropdowns
 * feed each other in turn. The last choice fills GvProduct with active products, leaving out those
 * already linked, and bntOk_Click inserts the checked ones into redeempointproduct. On the coupon
 * path, DdlDescCoupon lists usable vouchers and bntOkCoupon_Click writes the chosen ID onto
 * redeempointsetting. Both save paths also run any SQL text held in Session["sql"] and stamp the
 * updater. objConn is opened in Page_Load on every request and closed in Page_Unload, and every
 * query uses it.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

  public partial class RedeemManagementAdd : System.Web.UI.Page
  {
      /// <summary>
      /// Holds the JavaScript (alerts, redirects, panel toggles) built by the handlers; some
      /// handlers pass it to ScriptManager.RegisterStartupScript.
      /// </summary>
      public string script = "";
      public string scriptRadio = "";
      /// <summary>
      /// JavaScript that checks radio button index 0 for products or index 1 for coupons, then
      /// calls the matching ShowType function.
      /// </summary>
      public string scpRadio = "";

      /// <summary>
      /// Replaced in Page_Load by the connection from objDB.EstablishConnection(), so the instance
      /// created here is not the one the queries use.
      /// </summary>
      MySqlConnection objConn = new MySqlConnection();
      POSMySQL.POSControl.CDBUtil objDB = new POSMySQL.POSControl.CDBUtil();
      BackOfficeClass.Configuration.CCategory getDataInfo = new BackOfficeClass.Configuration.CCategory();

      /// <summary>
      /// Runs on every request, postbacks included, so a connection is opened each time.
      /// Session["RedeemID"] must be set, or ToString() on null throws NullReferenceException.
      /// Dropdowns are bound only on the first GET; later postbacks rely on view state.
      /// </summary>
      protected void Page_Load(object sender, System.EventArgs e)
      {
          objConn = objDB.EstablishConnection();
          string KeyID = Session["RedeemID"].ToString();

          if (!IsPostBack)
          {
              // Session["typeRedeem"] must also be set; "1" selects the product path and any other
              // value selects the coupon path.
              if (Session["typeRedeem"].ToString().Equals("1")) //typeRedeem product
              {
                  getDetailRedeem(KeyID); //Detail
                  InitProductLevel(); //product level

                  scpRadio = "document.getElementsByName(\"ckRdoPromo\")[0].checked = \"true\";ShowTypeProduct(); ";
              }
              else //typeRedeem coupon
              {
                  getDdlCouponVoucherType();
                  
                  // FindByValue returns null when the stored voucher is no longer in the list (for
                  // example expired or deactivated), so the check avoids a null reference and
                  // simply leaves the placeholder selected.
                  if (Session["CouponID"] != null && DdlDescCoupon.Items.FindByValue(Session["CouponID"].ToString()) != null)
                  {
                      DdlDescCoupon.Items.FindByValue(Session["CouponID"].ToString()).Selected = true;
                  }

                  scpRadio = "document.getElementsByName(\"ckRdoPromo\")[1].checked = \"true\"; ShowTypeCoupon();";
              }
          }
      }

      #region TabProduct
      
      /// <summary>
      /// Sends one batch of insert statements in a single sqlExecute call, with one line per
      /// checked row. For example, checked products 101 and 205 give two insert lines separated by
      /// CRLF. It then stamps updateBy/UpdateDate on the master row, runs Session["sql"], and
      /// redirects. Each failure shows an alert and returns, so later steps are skipped, and
      /// statements that already ran are not undone here.
      /// </summary>
      protected void bntOk_Click(object sender, System.EventArgs e)
      {
          System.Collections.ArrayList ck = checkedProduct();
          String sql = "";
         
          // With nothing checked, nothing is written and the user is asked to choose items or
          // cancel.
          if (ck.Count > 0)
          {
              for (int i = 0; i < ck.Count; i++)
              {
                  // ck holds the text of grid cell 1 for each checked row, escaped before it is
                  // quoted into the statement.
                  sql = sql + " insert into redeempointproduct(RedeemID,ProductID) values ( '" + MySqlHelper.EscapeString(Session["RedeemID"].ToString()) + "','" + MySqlHelper.EscapeString(ck[i].ToString()) + "'); \r\n";
              }
              String updatemaster = "update redeempointsetting set ";
              updatemaster = updatemaster + " updateBy = " + Session["StaffID"];
              updatemaster = updatemaster + " \r\n,UpdateDate = now()";
              updatemaster = updatemaster + " \r\n where RedeemID = '" + MySqlHelper.EscapeString(Session["RedeemID"].ToString()) + "'";

              try
              {
                  objDB.sqlExecute(sql, objConn);
                  objDB.sqlExecute(updatemaster, objConn);
              }
              catch (Exception ex)
              {
                  // Apostrophes are removed from the exception text so it cannot close the
                  // single-quoted string inside alert('...').
                  script = "alert('ไม่สามารถทำการบันทึกได้" + ex.Message.Replace("'", "") + "');";
                  ScriptManager.RegisterStartupScript(this,
                  this.GetType(), "script_ref_name", script, true);
                  return;
              }

              // Runs only after the inserts and the master update have both succeeded.
              if (Session["sql"] != null)
              {
                  try
                  {
                      objDB.sqlExecute(Session["sql"].ToString(), objConn);
                  }
                  catch (Exception ex)
                  {
                      script = "alert('ไม่สามารถทำการบันทึกได้" + ex.Message.Replace("'", "") + "');";
                      ScriptManager.RegisterStartupScript(this,
                      this.GetType(), "script_ref_name", script, true);
                      return;
                  }

              }

              // Without the "New" query-string key the page reloads itself; with it, the flow
              // moves on to branch setup for this RedeemID.
              if (Request.QueryString["New"] == null)
              {
                  script = "alert('ทำการเพิ่มเรียบร้อย');location.replace('RedeemManagementAdd.aspx');";
              }
              else
              {
                  script = "alert('ทำการเพิ่มเรียบร้อย');location.replace('RedeemManagementSetBranch.aspx?KeyID=" + Session["RedeemID"].ToString() + "');";
              }

          }
          else
          {
              script = "alert('กรุณาเลือกรายการที่ต้องการ  หรือ กดยกเลิก');";
          }

          ScriptManager.RegisterStartupScript(this,
              this.GetType(), "script_ref_name", script, true);

      }

      /// <summary>
      /// Joins the values of the selected items into a quoted, comma-separated list, e.g. selected
      /// A and B give 'A','B'; with no selection it returns an empty string.
      /// </summary>
      private string ckCriteria(System.Web.UI.WebControls.CheckBoxList objCK)
      {
          string ckList = "";
          foreach (ListItem i in objCK.Items)
          {
              if (i.Selected == true)
              {
                  if (ckList == "")
                  {
                      ckList = "'" + i.Value + "'";
                  }
                  else
                  {
                      ckList = ckList + ",'" + i.Value + "'";
                  }
              }
          }
          return ckList;
      }

      /// <summary>
      /// Unions two queries. The first returns active products directly under the
      /// level/group/department chain. The second returns the component materials of active
      /// products with productset = 2, filtered by each material's own hierarchy. A level of "0" or
      /// "", and a group or department of "-2" (the "all" item) or "", add no filter. For example,
      /// level 3, group -2 and department 15 filter on level 3 and department 15 only.
      /// </summary>
      private DataTable getSQLProducts(string strProductLevel, string strGroup, string strGroupDept)
      {
          string sql = " select t1.productlevelID,t4.*,ProductGroupName,ProductDeptName  \r\n";
          sql = sql + "from productlevel t1  \r\n";
          sql = sql + "left join productgroup t2 on t1.productlevelID = t2.productlevelID  \r\n";
          sql = sql + "left join productdept t3  on t2.productgroupid = t3.productgroupid  \r\n";
          sql = sql + "left join products t4 on t3.productDeptid = t4.productdeptid  \r\n";
          sql = sql + "where  t1.IsShop = 1 and t1.Deleted = 0 and  \r\n";
          sql = sql + "t2.ProductGroupActivate = '1' and t2.deleted = 0 and  \r\n";
          sql = sql + "t3.ProductDeptActivate = '1' and t3.deleted = 0 and  \r\n";
          sql = sql + "t4.ProductActivate = '1' and t4.deleted = 0  \r\n";
          // Quotes are stripped first so a value in the 'x' form of ckCriteria parses, e.g. "'3'"
          // becomes 3. Convert.ToInt32 throws FormatException on any non-numeric value.
          if (strProductLevel.Replace("'","") != "0" && strProductLevel != "") { sql = sql + "and t1.productlevelID = " + Convert.ToInt32(strProductLevel.Replace("'", "")) + "  \r\n"; }
          if (strGroup != "" && strGroup != "-2") { sql = sql + "and t2.productgroupid = " + Convert.ToInt32(strGroup) + "  \r\n"; }
          if (strGroupDept != "" && strGroupDept != "-2") { sql = sql + "and t3.productDeptid = " + Convert.ToInt32(strGroupDept) + " \r\n"; }

          // UNION drops identical rows, so a product reached both directly and as a component with
          // the same column values appears once.
          sql = sql + " union \r\n";
          sql = sql + " select t6.productlevelID,t3.*,ProductGroupName,ProductDeptName \r\n";
          sql = sql + " from products t1 \r\n";
          sql = sql + " left join productcomponent t2  on t1.ProductID = t2.ProductID \r\n";
          sql = sql + " left join products t3 on t2.materialid = t3.ProductID \r\n";
          sql = sql + " left join productdept t4 on t3.productDeptid = t4.productdeptid \r\n";
          sql = sql + " left join productgroup t5 on t4.productgroupid = t5.productgroupid \r\n";
          sql = sql + " left join productlevel t6 on t5.productlevelID = t6.productlevelID \r\n";
          sql = sql + " where   t1.productset = 2   and t1.ProductActivate = '1' \r\n";
          sql = sql + " and t1.deleted = 0  and t3.deleted = 0 and t5.ProductGroupActivate = '1' \r\n";
          sql = sql + " and  t4.ProductDeptActivate = '1' \r\n";
          if (strProductLevel.Replace("'", "") != "0" && strProductLevel != "") { sql = sql + "and t6.productlevelID = " + Convert.ToInt32(strProductLevel.Replace("'", "")) + "  \r\n"; }
          if (strGroup != "" && strGroup != "-2") { sql = sql + "and t5.productgroupid = " + Convert.ToInt32(strGroup) + "  \r\n"; }
          if (strGroupDept != "" && strGroupDept != "-2") { sql = sql + "and t4.productDeptid  =" + Convert.ToInt32(strGroupDept) + "  \r\n"; }

          // The ORDER BY applies to the combined result of both halves.
          sql = sql + " order by ProductGroupName,ProductDeptName  ";

          DataTable dt = objDB.List(sql, objConn);

          //Filter
          dt = FilterProduct(dt);
          // The filtered table is also kept in Session["dtLast"].
          Session["dtLast"] = dt;

          return dt;
      }

      //Filter สินค้าออก
      public DataTable FilterProduct(DataTable dtProduct)
      {
          // Product IDs already linked to this RedeemID are read first. Matching is done on string
          // forms, so "101" in redeempointproduct matches a product row whose ProductID prints as
          // "101".
          DataTable dtSQL = objDB.List("select * from  redeempointproduct where RedeemID = '" + MySqlHelper.EscapeString(Session["RedeemID"].ToString()) + "'", objConn);
          ArrayList arrRedem = new ArrayList();

          foreach (DataRow dr in dtSQL.Rows)
          {
              arrRedem.Add(dr["ProductID"].ToString());
          }

          for (int i = 0; i < dtProduct.Rows.Count; i++)
          {
              if (arrRedem.Contains(dtProduct.Rows[i]["ProductID"].ToString()))
              {
                  // Matching rows are deleted from the table so the grid does not offer products
                  // that are already attached.
                  dtProduct.Rows[i].Delete();
              }
          }
          return dtProduct;
      }

      //รายการที่ Check
      private System.Collections.ArrayList checkedProduct()
      {
          // Collects the cell-1 text of every row whose ckID box is checked; bntOk_Click inserts
          // these values as ProductID.
          System.Collections.ArrayList ck = new System.Collections.ArrayList();
          foreach (GridViewRow myrow in GvProduct.Rows)
          {
              if (((CheckBox)myrow.FindControl("ckID")).Checked == true)
              {
                  ck.Add(myrow.Cells[1].Text);
              }
          }
          return ck;
      }
      #endregion

      #region TabCoupon

      //Detail Redeem
      private void getDetailRedeem(string KeyID)
      {
          // Builds "id - name" labels. CouVouc pairs CouponVoucherTypeID with VoucherTypeName,
          // with a fixed fallback text when no voucher matches, e.g. 7 and "Gold" give "7 - Gold".
          // ProductCoupinVoucher uses the product name when RedeemTypeID is 1, because
          // CouponVoucherTypeID is then joined to products.ProductID.
          string sql = "select RedeemID ,t1.RedeemTypeID ,t1.Description ,RedeemName ,RedeemFromDate  \r\n";
          sql = sql + " ,RedeemToDate ,RedeemPoint ,CouponVoucherTypeID ,VoucherTypeName ,ifnull(t3.VoucherTypeID,0) VoucherTypeID ,ProductID  \r\n";
          sql = sql + " ,concat(concat(cast( CouponVoucherTypeID as char),' - '),ifnull(VoucherTypeName,'ไม่ได้กำหนด')) CouVouc  \r\n";
          sql = sql + " ,case t1.RedeemTypeID  \r\n";
          sql = sql + " when 1 then concat(concat(cast( CouponVoucherTypeID as char),' - '),ProductName)  \r\n";
          sql = sql + " when 2 then concat(concat(cast( CouponVoucherTypeID as char),' - '),ifnull(VoucherTypeName,'ไม่ได้กำหนด'))  \r\n";
          sql = sql + " end ProductCoupinVoucher  \r\n";
          sql = sql + " ,t1.Activated ,t1.InputBy ,t1.UpdateBy ,t1.InsertDate ,t1.UpdateDate  \r\n";
          sql = sql + " from redeempointsetting t1  \r\n";
          sql = sql + " inner join redeempointtype t2 on t1.RedeemTypeID = t2.RedeemTypeID  \r\n";
          sql = sql + " left join voucherdetail t3 on t1.CouponVoucherTypeID = t3.VoucherTypeID  \r\n";
          sql = sql + "  left join products t4 on t1.CouponVoucherTypeID = t4.ProductID  \r\n";
          sql = sql + " where t1.Deleted = 0 and RedeemID = '" + MySqlHelper.EscapeString(KeyID) + "'";
          objDB.List(sql, objConn);
      }

      private void getDdlCouponVoucherType()
      {
          // Lists vouchers that are not deleted, are activated and have ReuseCoupon = 2. ifnull
          // treats a null ExpireDate as now, so vouchers without an expiry pass the date test.
          string sql = "select VoucherTypeID,VoucherTypeName,VoucherHeader,SoldVoucher,ExpireDate  \r\n";
          sql = sql + ",concat(concat(cast( VoucherTypeID as char),' - '),VoucherTypeName) VoucherName  \r\n";
          sql = sql + "from voucherdetail where Deleted = 0 and Activated = 1 and ifnull(ExpireDate,now()) >= now() and ReuseCoupon = 2";

          DdlDescCoupon.DataSource = objDB.List(sql, objConn);
          DdlDescCoupon.DataTextField = "VoucherName";
          DdlDescCoupon.DataValueField = "VoucherTypeID";
          DdlDescCoupon.DataBind();
          // The placeholder goes to index 0 with value "-1", which bntOkCoupon_Click treats as no
          // selection.
          DdlDescCoupon.Items.Insert(0, "-- กรุณาเลือกประเภท Coupon/Voucher --");
          DdlDescCoupon.Items[0].Value = "-1";
      }
      #endregion
      #region Tab Policy
      /// <summary>
      /// Loads shop levels with a nonzero MasterShop and adds a "-1" placeholder. The group and
      /// department lists stay hidden until a level is chosen.
      /// </summary>
      private void InitProductLevel()
      {
          string sql = "select * from productlevel where IsShop = 1 and MasterShop <> 0 and  Deleted =0 order by ProductLevelID ";
          DataTable dt = objDB.List(sql, objConn);

          ddlProductLevel.DataValueField = "ProductLevelID";
          ddlProductLevel.DataTextField = "ProductLevelName";
          ddlProductLevel.DataSource = dt;
          ddlProductLevel.DataBind();
          ddlProductLevel.Items.Insert(0, "-- กรุณาเลือกประเภท หมวดคลัง --");
          ddlProductLevel.Items[0].Value = "-1";
          ddlProGroup.Visible = false;
          ddlProDept.Visible = false;
      }

      /// <summary>
      /// Filtering on t2.ProductLevelID in WHERE keeps only the groups of that level. Index 0
      /// ("-1") means nothing chosen, and index 1 ("-2") means all groups, which getSQLProducts
      /// treats as no group filter.
      /// </summary>
      private DataTable InitProductGroup(int ProductLevelID)
      {
          string sql = "select t2.ProductGroupID,t2.ProductGroupName from productlevel t1  \r\n";
          sql = sql + "left join productgroup t2 on t1.productlevelID = t2.productlevelID  \r\n";
          sql = sql + "and t2.Deleted = 0 and t2.ProductGroupActivate = '1'  \r\n";
          sql = sql + "where t2.ProductLevelID = " + ProductLevelID;
          sql = sql + " and t1.IsShop = 1 and t1.MasterShop <> 0 and  t1.Deleted =0";
          DataTable dt = objDB.List(sql, objConn);
          ddlProGroup.DataValueField = "ProductGroupID";
          ddlProGroup.DataTextField = "ProductGroupName";
          ddlProGroup.DataSource = dt;
          ddlProGroup.DataBind();
          ddlProGroup.Items.Insert(0, "-- กรุณาเลือกประเภท กลุ่มสินค้า --");
          ddlProGroup.Items[0].Value = "-1";
          ddlProGroup.Items.Insert(1, "-- ทั้งหมด --");
          ddlProGroup.Items[1].Value = "-2";
          return dt;
      }

      /// <summary>
      /// Works like InitProductGroup one level down: departments of the given group, with "-1" as
      /// the placeholder and "-2" meaning all departments.
      /// </summary>
      private void InitProductDept(int ProductGroupID)
      {
          string sql = "select t3.ProductDeptID,t3.ProductDeptName from productlevel t1  \r\n";
          sql = sql + "left join productgroup t2 on t1.productlevelID = t2.productlevelID and t2.Deleted = 0 and t2.ProductGroupActivate = '1'  \r\n";
          sql = sql + "left join productdept t3  on t2.productgroupid = t3.productgroupid and t3.Deleted = 0 and t3.ProductDeptActivate = '1'  \r\n";
          sql = sql + "where t3.productgroupid = " + ProductGroupID;
          sql = sql + " and t1.IsShop = 1 and t1.MasterShop <> 0 and  t1.Deleted =0  \r\n";
          sql = sql + "order by t2.productlevelID,t2.ProductGroupID,t2.ProductGroupName ";
          DataTable dt = objDB.List(sql, objConn);
          ddlProDept.DataValueField = "ProductDeptID";
          ddlProDept.DataTextField = "ProductDeptName";
          ddlProDept.DataSource = dt;
          ddlProDept.DataBind();
          ddlProDept.Items.Insert(0, "-- กรุณาเลือกประเภท หมวดสินค้า --");
          ddlProDept.Items[0].Value = "-1";
          ddlProDept.Items.Insert(1, "-- ทั้งหมด --");
          ddlProDept.Items[1].Value = "-2";
      }

      /// <summary>
      /// Data rows get a hover highlight: the current background is saved in the page-wide
      /// JavaScript variable currentcolor and restored on mouseout.
      /// </summary>
      protected void GvProduct_RowDataBound(object sender, GridViewRowEventArgs e)
      {
          if (e.Row.RowType == DataControlRowType.DataRow)
          {
              e.Row.Attributes.Add("onmouseover", "currentcolor=this.style.backgroundColor;this.style.backgroundColor='#CCCCCC'");
              e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=currentcolor");
          }
      }
      #endregion

      /// <summary>
      /// This handler only assigns script and does not call RegisterStartupScript itself. When the
      /// placeholder is chosen, the voucher list is rebound, the Session["CouponID"] selection is
      /// restored, the coupon radio is re-checked, and the method returns without writing.
      /// Otherwise Session["sql"] runs before the master update, the reverse of the order used in
      /// bntOk_Click.
      /// </summary>
      protected void bntOkCoupon_Click(object sender, System.EventArgs e)
      {
          if (DdlDescCoupon.SelectedItem.Value == "-1")
          {
              getDdlCouponVoucherType();
              if (Session["CouponID"] != null && DdlDescCoupon.Items.FindByValue(Session["CouponID"].ToString()) != null)
              {
                  DdlDescCoupon.ClearSelection();
                  DdlDescCoupon.Items.FindByValue(Session["CouponID"].ToString()).Selected = true;
              }
              scpRadio = "document.getElementsByName(\"ckRdoPromo\")[1].checked = \"true\"; ShowTypeCoupon();";

              script = "alert('กรุณาเลือก รายการ Coupon / Voucher ก่อน');";
              return;
          }
          String sqlupdate = "update redeempointsetting set ";
          // The selected voucher ID is escaped and written as a quoted value.
          sqlupdate = sqlupdate + "CouponVoucherTypeID = '" + MySqlHelper.EscapeString(DdlDescCoupon.SelectedItem.Value) + "'\r\n";
          sqlupdate = sqlupdate + ",updateBy = " + Session["StaffID"];                          
          sqlupdate = sqlupdate + "\r\n,UpdateDate = now()";
          sqlupdate = sqlupdate + "\r\n where RedeemID = '" + MySqlHelper.EscapeString(Session["RedeemID"].ToString()) + "'";
          //---------------เพิ่มสินค้าหรือคูปอง-------------------
          if (Session["sql"] != null)
          {
              try
              {
                  objDB.sqlExecute(Session["sql"].ToString(), objConn);
              }
              catch (Exception ex)
              {
                  script = "alert('ไม่สามารถทำการบันทึกได้" + ex.Message.Replace("'", "") + "');";
                  return;
              }

          }
          //----- set master--------------------------

          try
          {
              objDB.sqlExecute(sqlupdate, objConn);
          }
          catch (Exception ex)
          {
              script = "alert('ไม่สามารถทำการบันทึกได้" + ex.Message.Replace("'", "") + "');";
              return;
          }



          // Without "New" the user returns to RedeemManagement.aspx; with it, the flow continues
          // to branch setup for this RedeemID.
          if (Request.QueryString["New"] == null)
          {
              script = "alert('ทำการบันทึก ปรับปรุงเรียบร้อย');location.replace('RedeemManagement.aspx');";
          }
          else
          {
              script = "alert('ทำการเพิ่มเรียบร้อย');location.replace('RedeemManagementSetBranch.aspx?KeyID=" + Session["RedeemID"].ToString() + "');";
          }
      }

      /// <summary>
      /// Checks every row currently bound in GvProduct; this runs on the server, so it needs a
      /// postback.
      /// </summary>
      protected void LinkButtonSelectPro_Click(object sender, System.EventArgs e)
      {
          foreach (GridViewRow myrow in GvProduct.Rows)
          {
              ((CheckBox)myrow.FindControl("ckID")).Checked = true;
          }
      }

      /// <summary>
      /// Clears the ckID box on every row currently bound in GvProduct.
      /// </summary>
      protected void LinkButtonClearPro_Click(object sender, System.EventArgs e)
      {
          foreach (GridViewRow myrow in GvProduct.Rows)
          {
              ((CheckBox)myrow.FindControl("ckID")).Checked = false;
          }
      }


      //-------Event Product--------
      protected void ddlProductLevel_SelectedIndexChanged(object sender, System.EventArgs e)
      {
          #region detail
          // Choosing the placeholder hides the group and department lists and alerts the user. Any
          // real level binds its groups and shows that list, while the department list stays
          // hidden until a group is chosen. The product grid is not rebound here.
          if (ddlProductLevel.SelectedItem.Value == "-1")
          {
              ddlProductLevel.Visible = true;
              ddlProGroup.Visible = false;
              ddlProDept.Visible = false;
              script = "alert('กรุณาเลือก ประเภทหมวดคลัง');ShowTypeHiden();";
          }
          else
          {
              InitProductGroup(Convert.ToInt32(ddlProductLevel.SelectedItem.Value));
              ddlProductLevel.Visible = true;
              ddlProGroup.Visible = true;
              ddlProDept.Visible = false;
          }
          #endregion
          ScriptManager.RegisterStartupScript(this, this.GetType(), "script_ref_name", script, true);
      }

      /// <summary>
      /// The placeholder leaves the department list hidden, because the later Visible = false
      /// assignment wins. Any other value, including "-2" for all, goes to InitProductDept and
      /// shows the department list.
      /// </summary>
      protected void ddlProGroup_SelectedIndexChanged(object sender, System.EventArgs e)
      {
          #region detail
          if (ddlProGroup.SelectedItem.Value == "-1")
          {
              ddlProductLevel.Visible = true;
              ddlProDept.Visible = true;
              ddlProDept.Visible = false;
              script = "alert('กรุณาเลือก ประเภทกลุ่มสินค้า');ShowTypeHiden();";
          }
          else
          {
              InitProductDept(Convert.ToInt32(ddlProGroup.SelectedItem.Value));
              ddlProductLevel.Visible = true;
              ddlProDept.Visible = true;
              ddlProDept.Visible = true;
          }
          #endregion
          ScriptManager.RegisterStartupScript(this, this.GetType(), "script_ref_name", script, true);
      }

      /// <summary>
      /// Checks level, group and department in that order and alerts on the first one still at
      /// "-1". Only when all three are chosen are products queried and bound, and then
      /// ShowTypeshow() reveals the grid. For example, level 3 with group and department both "-2"
      /// lists every product under level 3.
      /// </summary>
      protected void ddlProDept_SelectedIndexChanged(object sender, System.EventArgs e)
      {
          if (ddlProductLevel.SelectedItem.Value == "-1")
          {
              script = "alert('กรุณาเลือก ประเภทหมวดคลัง');ShowTypeHiden();";
          }
          else if (ddlProGroup.SelectedItem.Value == "-1")
          {
              script = "alert('กรุณาเลือก ประเภทกลุ่มสินค้า');ShowTypeHiden();";
          }
          else if (ddlProDept.SelectedItem.Value == "-1")
          {
              script = "alert('กรุณาเลือก ประเภทหมวดสินค้า');ShowTypeHiden();";
          }
          else
          {
              DataTable item = getSQLProducts(ddlProductLevel.SelectedItem.Value, ddlProGroup.SelectedItem.Value, ddlProDept.SelectedItem.Value);
              GvProduct.DataSource = item;
              GvProduct.DataBind();
              script = "ShowTypeshow();";
          }
          ScriptManager.RegisterStartupScript(this, this.GetType(), "script_ref_name", script, true);
      }

      /// <summary>
      /// Closes the connection opened in Page_Load for this request.
      /// </summary>
      private void Page_Unload(object sender, System.EventArgs e)
      {
          objConn.Close();
      }

      
  }
