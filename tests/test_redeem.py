# Drives the running site (bash run.sh test starts it) as a browser does, and reads results from MariaDB.
import re
import subprocess
from html.parser import HTMLParser

import pytest
import requests

BASE = "http://127.0.0.1:8080/"

SEED = """
DELETE FROM productlevel WHERE ProductLevelID BETWEEN 900 AND 999;
DELETE FROM productgroup WHERE ProductGroupID BETWEEN 900 AND 999;
DELETE FROM productdept WHERE ProductDeptID BETWEEN 900 AND 999;
DELETE FROM products WHERE ProductID BETWEEN 900 AND 999;
DELETE FROM productcomponent WHERE ProductID BETWEEN 900 AND 999;
DELETE FROM redeempointsetting WHERE RedeemID BETWEEN 900 AND 999;
DELETE FROM redeempointproduct WHERE RedeemID BETWEEN 900 AND 999;
DELETE FROM voucherdetail WHERE VoucherTypeID BETWEEN 900 AND 999;
INSERT IGNORE INTO redeempointtype VALUES (1), (2);
INSERT INTO productlevel VALUES (901, 'คลังทดสอบ', 1, 1, 0), (902, 'คลังลบแล้ว', 1, 1, 1), (903, 'คลังไม่ใช่ MasterShop', 1, 0, 0);
INSERT INTO productgroup VALUES (911, 901, 'กลุ่มเปิด', '1', 0), (912, 901, 'กลุ่มปิด', '0', 0), (913, 901, 'กลุ่มลบแล้ว', '1', 1), (914, 901, 'กลุ่มชุด', '1', 0);
INSERT INTO productdept VALUES (921, 911, 'หมวดเปิด', '1', 0), (922, 911, 'หมวดปิด', '0', 0), (923, 914, 'หมวดชุด', '1', 0);
INSERT INTO products VALUES (931, 921, 'สินค้าหนึ่ง', 0, '1', 0), (932, 921, 'สินค้าสอง', 0, '1', 0),
  (933, 921, 'สินค้าปิด', 0, '0', 0), (934, 921, 'สินค้าที่แลกอยู่แล้ว', 0, '1', 0),
  (935, 923, 'สินค้าชุด', 2, '1', 0), (936, 921, 'ส่วนประกอบของชุด', 0, '0', 0);
INSERT INTO productcomponent VALUES (935, 936);
INSERT INTO redeempointsetting (RedeemID, RedeemTypeID, RedeemName, UpdateBy) VALUES (941, 1, 'แลกสินค้า', 1), (942, 2, 'แลกคูปอง', 1);
INSERT INTO redeempointproduct VALUES (941, 934);
INSERT INTO voucherdetail (VoucherTypeID, VoucherTypeName, ExpireDate, ReuseCoupon, Activated, Deleted) VALUES
  (951, 'ไม่หมดอายุ', NULL, 2, 1, 0), (952, 'หมดปีหน้า', NOW() + INTERVAL 1 YEAR, 2, 1, 0), (953, 'หมดอายุแล้ว', '2020-01-01', 2, 1, 0),
  (954, 'ใช้ซ้ำได้', NULL, 1, 1, 0), (955, 'ลบแล้ว', NULL, 2, 1, 1);
"""


def sql(query):
    return subprocess.run(["mysql", "-N", "-B", "dalrovan", "-e", query], check=True, capture_output=True, text=True).stdout.split("\n")[:-1]


@pytest.fixture(autouse=True)
def seed():
    sql(SEED)


class Form(HTMLParser):
    """What a browser posts back: hidden and text inputs, ticked checkboxes, each select's chosen option."""

    def __init__(self, page):
        super().__init__()
        self.values, self.options, self.select = {}, {}, None
        self.feed(page)
        for name, options in self.options.items():
            if options and name not in self.values:
                self.values[name] = options[0]

    def handle_starttag(self, tag, attrs):
        a = dict(attrs)
        if tag == "input" and (a.get("type") in ("hidden", "text") or (a.get("type") == "checkbox" and "checked" in a)):
            self.values[a["name"]] = a.get("value") or "on"
        elif tag == "select":
            self.select = a["name"]
            self.options[self.select] = []
        elif tag == "option":
            self.options[self.select].append(a["value"])
            if "selected" in a:
                self.values[self.select] = a["value"]


PANELS = {"ddlProductLevel": "UpdatePanel5", "ddlProGroup": "UpdatePanel6", "ddlProDept": "UpdatePanel7",
          "bntOk": "update2", "LinkButtonSelectPro": "UpdatePanel4", "LinkButtonClearPro": "UpdatePanel4"}


class Browser:
    def __init__(self, redeem, type_redeem, coupon=""):
        self.http = requests.Session()
        self.load(self.http.get(BASE + "RedeemManagement.aspx", params={"StaffID": 77, "RedeemID": redeem, "typeRedeem": type_redeem, "CouponID": coupon}).content.decode())

    def load(self, page):
        """A whole page, or the delta of an UpdatePanel postback: the panels' markup and 'length|hiddenField|name|value|' entries."""
        self.page = page
        self.form = Form(page).values
        for entry in re.finditer(r"(\d+)\|hiddenField\|(\w+)\|", page):
            self.form[entry[2]] = page[entry.end():entry.end() + int(entry[1])]

    def open(self, path):
        self.load(self.http.get(BASE + path).content.decode())

    def post(self, target, path="RedeemManagementAdd.aspx", **values):
        """As the page's scripts post: an UpdatePanel's control asynchronously, bntCoupon with the whole page."""
        data, headers = dict(self.form, **values), {}
        if target in PANELS:
            data["ScriptManager1"] = PANELS[target] + "|" + target
            headers["X-MicrosoftAjax"] = "Delta=true"
        if target.startswith("bnt"):
            data[target] = "บันทึก"
        else:
            data["__EVENTTARGET"] = target
        self.load(self.http.post(BASE + path, data=data, headers=headers).content.decode())
        return self

    def options(self, select):
        return Form(self.page).options.get(select, [])

    def products(self):
        return re.findall(r'name="(GvProduct\$\w+\$ckID)".*?<td>(\d+)</td>', self.page, re.S)


def open_department(browser):
    return browser.post("ddlProductLevel", ddlProductLevel="901").post("ddlProGroup", ddlProGroup="911").post("ddlProDept", ddlProDept="921")


def test_product_offer_lists_product_levels():
    browser = Browser(941, 1)
    levels = browser.options("ddlProductLevel")
    assert levels[0] == "-1" and "901" in levels and not {"902", "903"} & set(levels)
    assert 'getElementsByName("ckRdoPromo")[0].checked' in browser.page


def test_coupon_offer_lists_usable_vouchers_with_session_coupon_selected():
    browser = Browser(942, 2, coupon=952)
    vouchers = browser.options("DdlDescCoupon")
    assert vouchers[0] == "-1" and "951" in vouchers and "952" in vouchers
    assert not {"953", "954", "955"} & set(vouchers)
    assert Form(browser.page).values["DdlDescCoupon"] == "952"
    assert 'getElementsByName("ckRdoPromo")[1].checked' in browser.page
    expired = Browser(942, 2, coupon=953)
    assert Form(expired.page).values["DdlDescCoupon"] == "-1" and "951" in expired.options("DdlDescCoupon")


def test_narrowing_down_lists_active_products_and_set_components_not_yet_in_offer():
    browser = Browser(941, 1).post("ddlProductLevel", ddlProductLevel="901")
    assert browser.options("ddlProGroup") == ["-1", "-2", "911", "914"]
    browser.post("ddlProGroup", ddlProGroup="911")
    assert browser.options("ddlProDept") == ["-1", "-2", "921"]
    browser.post("ddlProDept", ddlProDept="921")
    assert sorted(p for _, p in browser.products()) == ["931", "932", "936"]
    assert "onmouseover" in browser.page and "ShowTypeshow();" in browser.page


def test_select_all_and_clear_tick_and_untick_every_product():
    browser = open_department(Browser(941, 1)).post("LinkButtonSelectPro")
    assert len(browser.products()) == 3 and len(re.findall(r'type="checkbox"[^>]*checked', browser.page)) == 3
    browser.post("LinkButtonClearPro")
    assert len(browser.products()) == 3 and not re.search(r'type="checkbox"[^>]*checked', browser.page)


def test_save_ticked_products():
    browser = open_department(Browser(941, 1))
    ticked = {name: "on" for name, product in browser.products() if product in ("931", "936")}
    browser.post("bntOk", **ticked)
    assert "alert('ทำการเพิ่มเรียบร้อย');location.replace('RedeemManagementAdd.aspx');" in browser.page
    assert sql("select ProductID from redeempointproduct where RedeemID = 941 order by ProductID") == ["931", "934", "936"]
    assert sql("select UpdateBy, UpdateDate > now() - interval 1 minute from redeempointsetting where RedeemID = 941") == ["77\t1"]
    browser.open("RedeemManagementAdd.aspx?New=1")
    open_department(browser)
    assert [p for _, p in browser.products()] == ["932"]
    browser.post("bntOk", path="RedeemManagementAdd.aspx?New=1", **{browser.products()[0][0]: "on"})
    assert "location.replace('RedeemManagementSetBranch.aspx?KeyID=941');" in browser.page


def test_save_coupon():
    browser = Browser(942, 2).post("bntCoupon", DdlDescCoupon="951")
    assert "alert('ทำการบันทึก ปรับปรุงเรียบร้อย');location.replace('RedeemManagement.aspx');" in browser.page
    assert sql("select CouponVoucherTypeID, UpdateBy, UpdateDate > now() - interval 1 minute from redeempointsetting where RedeemID = 942") == ["951\t77\t1"]


def test_checks_alert_and_change_nothing():
    browser = open_department(Browser(941, 1)).post("ddlProDept", ddlProDept="-1")
    assert "alert('กรุณาเลือก ประเภทหมวดสินค้า');ShowTypeHiden();" in browser.page
    browser.post("ddlProGroup", ddlProGroup="-1")
    assert "alert('กรุณาเลือก ประเภทกลุ่มสินค้า');ShowTypeHiden();" in browser.page
    browser.post("ddlProductLevel", ddlProductLevel="-1")
    assert "alert('กรุณาเลือก ประเภทหมวดคลัง');ShowTypeHiden();" in browser.page
    open_department(browser).post("bntOk")
    assert "alert('กรุณาเลือกรายการที่ต้องการ  หรือ กดยกเลิก');" in browser.page
    coupon = Browser(942, 2, coupon=952).post("bntCoupon", DdlDescCoupon="-1")
    assert "alert('กรุณาเลือก รายการ Coupon / Voucher ก่อน');" in coupon.page
    assert Form(coupon.page).values["DdlDescCoupon"] == "952"
    sql("update voucherdetail set ExpireDate = '2020-01-01' where VoucherTypeID = 952")
    coupon.post("bntCoupon", DdlDescCoupon="-1")
    assert "alert('กรุณาเลือก รายการ Coupon / Voucher ก่อน');" in coupon.page
    assert sql("select count(*) from redeempointproduct where RedeemID = 941") == ["1"]
    assert sql("select UpdateBy, CouponVoucherTypeID from redeempointsetting where RedeemID in (941, 942)") == ["1\tNULL", "1\tNULL"]
