#!/bin/sh
# Encrypts the site settings CafeSite.json into CafeSite.datx the way the messenger's FileCryptography
# does: DES-CBC with PKCS7 padding, key = IV = the ASCII of Sid.Key_SiteInfo, text in Sid.DefaultEncodingCodePage (utf-8).
# Run it from anywhere after editing CafeSite.json; the build copies CafeSite.datx next to the exe.
set -e
cd "$(dirname "$0")"
key=$(sed -n 's:.*<data name="Sid.Key_SiteInfo" xml\:space="preserve"><value>\(.*\)</value>.*:\1:p' \
  ../src/LocalizationResources/LocalizationResConfig.resx)
hex=$(printf '%s' "$key" | od -An -tx1 | tr -d ' \n')
openssl enc -des-cbc -provider legacy -provider default -K "$hex" -iv "$hex" -in CafeSite.json -out CafeSite.datx
