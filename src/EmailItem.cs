/*
 * Drives one row of an email list. Init fills the texts and icons from an EmailData, keeps the
 * EmailController and wires the row's button to OnClicked. OnClicked shows the read sprite,
 * applies the selected look and then reports the row to the controller; OnDeselected restores the
 * normal look. Init must run first, because every other method reads sprites from the stored
 * controller.
 */
using SimpleJSON;
using System;
using UnityEngine;
using UnityEngine.UI;

public class EmailItem : MonoBehaviour
{
    public EmailData emailData;

    public Button btnClick;
    public Text txtEmailTitle;
    public Text txtEmailDate;
    public Text txtSender;
    public Image imgEmailIcon;
    public Image imgSlot;
    public Image imgRead;

    EmailController emailController;

    /// <summary>
    /// Hex colors without a leading '#', turned into colors by HexToColor; the title pair colors
    /// the date and sender, and the content pair colors the title text.
    /// </summary>
    string contentColorSelected = "864502";
    string titleColorSelected = "F12E68";

    string contentColorDeselected = "FFFFFF";
    string titleColorDeselected = "59699A";

    public EmailItem() {
    }

    public void OnSelected() {
        this.imgSlot.sprite = this.emailController.imgSlotSelected;
        this.btnClick.image.sprite = this.emailController.spriteItemSelected;
        // With the button disabled, clicking the row that is already selected does nothing until
        // OnDeselected enables it again.
        this.btnClick.enabled = false;
        this.imgRead.SetNativeSize();
        this.txtEmailDate.color = this.txtSender.color = GameSupport.GameSupportUI.HexToColor(this.titleColorSelected);
        this.txtEmailTitle.color = GameSupport.GameSupportUI.HexToColor(this.contentColorSelected);
    }

    public void OnDeselected() {
        this.imgSlot.sprite = this.emailController.imgSlotDeselected;
        this.btnClick.image.sprite = this.emailController.spriteItemDeselect;
        this.btnClick.enabled = true;
        this.imgRead.SetNativeSize();
        this.txtEmailDate.color = this.txtSender.color = GameSupport.GameSupportUI.HexToColor(this.titleColorDeselected);
        this.txtEmailTitle.color = GameSupport.GameSupportUI.HexToColor(this.contentColorDeselected);
    }

    public void OnClicked() {
        this.imgRead.sprite = this.emailController.spriteRead;

        // The controller is told only after this row has switched to its read and selected look.
        this.OnSelected();
        this.emailController.OnEmailItemSelected(this);
    }

    public void Init(EmailData emailData, EmailController emailController) {
        this.emailController = emailController;
        this.emailData = emailData;
        this.txtEmailTitle.text = emailData.title;

        DateTime dateTime = DateTime.Now;
        // If parsing fails, TryParse overwrites dateTime with DateTime.MinValue, so the row shows
        // that value rather than the current time.
        bool success = DateTime.TryParse(emailData.time_send, out dateTime);
        this.txtEmailDate.text = dateTime.ToLocalTime().ToString();
        this.txtSender.text = emailData.sent_by;

        // Only an is_read value of 1 shows the read sprite; any other value shows the unread one.
        this.imgRead.sprite = emailData.is_read == 1 ?
            this.emailController.spriteRead : this.emailController.spriteUnRead;

        this.imgRead.SetNativeSize();

        this.imgEmailIcon.sprite = this.emailController.GetEmailSprite((EMAIL_TYPE)emailData.email_type);

        // Clearing listeners first means an item that is initialised again still calls OnClicked
        // once per click, not once per Init.
        btnClick.onClick.RemoveAllListeners();
        btnClick.onClick.AddListener(() => { this.OnClicked(); });
    }
}
