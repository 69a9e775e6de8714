;; Stand-in of the solver installation's Addins/ACT/act.scm, which the ACT add-in (083) loads when it starts:
;; it defines the case variable in which the add-in keeps the extensions a case needs.
(rp-var-define 'act/extensions '() 'list #f)
